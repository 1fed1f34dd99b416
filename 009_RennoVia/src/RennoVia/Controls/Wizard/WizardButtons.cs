namespace RennoVia.Controls.Wizard
{
	/// <summary>
	/// Кнопки управления
	/// </summary>
	public enum WizardButtons
	{
		/// <summary>
		/// No explicit values, so Next is 0 and the default.
		/// </summary>
		Next,
		Back,
		Cancel,
		Finish
	}
}
