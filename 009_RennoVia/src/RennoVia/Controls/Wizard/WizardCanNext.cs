namespace RennoVia.Controls.Wizard
{
	/// <summary>
	/// Both values are negative and neither is 0, so default(WizardCanNext) is not a named member.
	/// </summary>
	public enum WizardCanNext
	{
		/// <summary>
		/// Переходит на следующую страницу.
		/// </summary>
		NextPage = -1, 
		/// <summary>
		/// Не переходит на следующую страницу.
		/// </summary>
		DontChange = -2
	}
}
