namespace CommanderControlLib.Controls
{
    /// <summary>
    /// Property sheet of a Tallevio hash database record, docked beside the main one.
    /// </summary>
    public class TallevioPropertiesControl : PropertiesControl
    {
        public TallevioPropertiesControl() : base("TallevioPropertiesForm.Title")
        {
        }

        public override string PanelId
        {
            get { return "f0a2c4e6-8b1d-4f3a-9c5e-7b9d1f3a5c8e"; }
        }
    }
}
