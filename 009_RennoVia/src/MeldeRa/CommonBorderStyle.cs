using System;

namespace MeldeRa
{
    /// <summary>
    /// The values start at 1, so default(CommonBorderStyle), which is 0, is not a named member.
    /// </summary>
    public enum CommonBorderStyle
    {
        /// <summary>
        /// Обычный управляет TargetLevel
        /// </summary>
        Normal=1,
        /// <summary>
        /// Уровень выше обычного (имитация выступа BorderStyle.Single)
        /// TargetLevel равен 5
        /// </summary>
        Raised=2,
        /// <summary>
        /// Уровень ниже обычного (имитация впадины BorderStyle.Single)
        /// TargetLevel равен -5
        /// </summary>
        Inset=3
    }
}
