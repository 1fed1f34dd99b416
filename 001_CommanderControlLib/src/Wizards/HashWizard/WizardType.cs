namespace CommanderControlLib.Wizards.HashWizard
{
    /// <summary>
    /// What type of wizard 
    /// </summary>
	public enum WizardType
	{
        /// <summary>
        /// NIST nsrl wizard
        /// </summary>
        NIST,
        /// <summary>
        /// Tallevio md5 wizard
        /// </summary>
        Tallevio,
        /// <summary>
        /// The name the hash wizard's pages use for NIST.
        /// </summary>
        Nist = NIST
	}
}
