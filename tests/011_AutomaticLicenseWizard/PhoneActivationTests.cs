using System.Windows.Forms;
using AutomaticLicenseWizard;
using Xunit;

namespace Security.Tests.AutomaticLicenseWizard
{
    public class PhoneActivationTests
    {
        private static T Find<T>(Control root, string name) where T : Control
        {
            return (T)root.Controls.Find(name, true)[0];
        }

        // CRC-32("123456789") = CBF43926, so key "12345" on hardware "6789" checks as CB^F4, 39^26.
        [Fact]
        public void PhoneActivationShowsTheChecksumOfTheKeyAndHardwareId()
        {
            using (var wizard = new RegistrationWizard(new Registration("Security", "Trial expired", "6789")))
            {
                wizard.Show();
                Button next = Find<Button>(wizard, "nextButton");
                Assert.True(next.Enabled);
                next.PerformClick();
                Assert.Equal("&Activate", next.Text);
                Assert.False(next.Enabled);
                Assert.Equal("6789", Find<TextBox>(wizard, "textBoxRegKey").Text);

                TextBox key = Find<TextBox>(wizard, "textBoxActivationKey");
                Label checksum = Find<Label>(wizard, "labelChecksum");
                key.Text = "12345";
                Assert.True(next.Enabled);
                Assert.Equal("Checksum: 3F1F", checksum.Text);
                key.Text = "12346";
                Assert.StartsWith("Checksum: ", checksum.Text);
                Assert.NotEqual("Checksum: 3F1F", checksum.Text);

                Find<Button>(wizard, "backButton").PerformClick();
                Assert.Equal("&Next >", next.Text);
            }
        }

        // The pages' .resx place each control beside the sidebar, apart from the others, and the sheet fits them.
        [Fact]
        public void EachPageShowsItsControlsApartBesideTheSidebarWithinTheSheet()
        {
            using (var wizard = new RegistrationWizard(new Registration("Security", "Trial expired", "6789")))
            {
                wizard.Show();
                foreach (Control page in wizard.Pages)
                {
                    Control sidebar = page.Controls["Sidebar"];
                    foreach (Control c in page.Controls)
                    {
                        if (c == sidebar) continue;
                        Assert.True(c.Left >= sidebar.Right && page.ClientRectangle.Contains(c.Bounds), c.Name);
                        foreach (Control other in page.Controls)
                            Assert.True(other == c || !other.Bounds.IntersectsWith(c.Bounds), c.Name + " " + other.Name);
                    }
                    Find<Button>(wizard, "nextButton").PerformClick();
                }
            }
        }

        [Theory]
        [InlineData("")]
        [InlineData("12G45")]
        [InlineData("12 45")]
        public void AKeyOtherThanHexAndDashesShowsNoChecksumAndCannotActivate(string text)
        {
            using (var wizard = new RegistrationWizard(new Registration("Security", "Trial expired", "6789")))
            {
                wizard.Show();
                Button next = Find<Button>(wizard, "nextButton");
                next.PerformClick();
                Find<TextBox>(wizard, "textBoxActivationKey").Text = "AB-12";
                Find<TextBox>(wizard, "textBoxActivationKey").Text = text;
                Assert.False(next.Enabled);
                Assert.Equal("Checksum: ", Find<Label>(wizard, "labelChecksum").Text);
            }
        }
    }
}
