/*
 * Six read-only properties, each returning a new two-element string array that pairs an identifier
 * with a lowercase, dot-terminated prefix.
 */
using DevExpress.Skins;
using DevExpress.LookAndFeel;

namespace DevExpress.UserSkins {
	public class RenreRex {
		public RenreRex() {
		}

		/// <summary>
		/// A new array is built on every read, so edits to a returned array never reach later
		/// reads.
		/// </summary>
		public string[] SkinInfo1 {
			get { return new string[] { "WelcomeForm_HeaderButton", @"welcomeform_headerbutton." }; }
		}

		public string[] SkinInfo2 {
			get { return new string[] { "WelcomePage_Buttons", @"welcomepage_buttons." }; }
		}

        public string[] SkinInfo3
        {
            // From here on, the prefix does not match the identifier lowercased.
            get { return new string[] { "P2C_Ribbon", @"melmevia_ribbon." }; }
        }

        public string[] SkinInfo4
        {
            get { return new string[] { "P2C_Docking", @"melmevia_docking." }; }
        }

        public string[] SkinInfo5
        {
            get { return new string[] { "P2C_Splitter", @"melmevia_splitter." }; }
        }

        public string[] SkinInfo6
        {
            get { return new string[] { "P2C_NavPane", @"melmevia_navpane." }; }
        }

		
    }
}
