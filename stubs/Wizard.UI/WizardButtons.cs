// Stand-in for Wizard.UI.WizardButtons (Wizard.UI wizard framework): the wizard buttons a page names.
using System;

namespace Wizard.UI
{
    [Flags]
    public enum WizardButtons { Back = 1, Next = 2 }
}
