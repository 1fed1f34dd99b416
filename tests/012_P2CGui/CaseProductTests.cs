using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Windows.Forms;
using dorlafen.Interfaces.CaseDB;
using P2CModel.Model;
using Security.Tests.CommanderControlLib;
using Xunit;

namespace Security.Tests.P2CGui
{
    public class CaseProductTests
    {
        /// <summary>
        /// The main window's product check on the active case, as an evidence add runs it; a window
        /// it shows is closed (Cancel) and returned.
        /// </summary>
        private static bool CheckCaseProduct(out Form shown)
        {
            Type type = typeof(global::P2CGui.MainForm).Assembly.GetType("P2CGui.Constructor.Constructor");
            object constructor = FormatterServices.GetUninitializedObject(type);
            type.GetField("parentForm", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(constructor, new DevExpress.XtraBars.Ribbon.RibbonForm());
            Form first = null;
            EventHandler idle = (s, e) =>
            {
                foreach (Form f in new List<Form>(Application.OpenForms.All()))
                {
                    first = first ?? f;
                    f.Close();
                }
            };
            Application.Idle += idle;
            try { return (bool)type.GetMethod("CheckCaseProduct", BindingFlags.NonPublic | BindingFlags.Instance, null, Type.EmptyTypes, null).Invoke(constructor, null); }
            finally { Application.Idle -= idle; shown = first; }
        }

        [Fact]
        public void ANewCaseIsTaggedP2CAndTakesEvidenceWhileAnEmxCaseIsWarnedAbout()
        {
            Model model = StartedModel.Get();
            model.InitTaskPool(1);
            string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), "c1.p2c");
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            // As the new case wizard and /create= make it: a case info with no product.
            Case created = Case.Create(path, new CaseInfo { CaseName = "c1" });
            model.ActiveCase = created;
            Form shown;
            Assert.Equal("P2C", created.Info.Product);
            Assert.True(CheckCaseProduct(out shown));
            Assert.Null(shown);

            created.Provider.AddProperty("Product", "EMX");
            model.ActiveCase = null;
            Case emx = new Case(path);
            model.ActiveCase = emx;
            Assert.False(CheckCaseProduct(out shown));
            Assert.NotNull(shown);

            // The copy that OK on the warning saves is a P2C case.
            Assert.True(emx.SaveAs(Path.Combine(Path.GetDirectoryName(path), "c1 copy.p2c")));
            Assert.True(CheckCaseProduct(out shown));
            model.ActiveCase = null;
        }
    }
}
