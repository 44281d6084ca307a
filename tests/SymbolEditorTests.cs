using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Obveza.VisualEnergy4.Definitions.Common;
using Obveza.VisualEnergy4.Definitions.Svg;
using Obveza.VisualEnergy4.UI.Shell.Services;
using Xunit;
using static Obveza.Tests.ShellDriver;

namespace Obveza.Tests
{
    /// <summary>
    /// 013: the symbol editor (SymbolView in SymbolWorkItem), opened from the side panel, driven
    /// through its controls and the shell's menus on the program database.
    /// </summary>
    [Collection("Program database")]
    public class SymbolEditorTests
    {
        // Read after the shell's run only: its cache holds nothing of the symbols stored there.
        private readonly SymbolLibService symbolLib = ProgramDatabase.Service<SymbolLibService>(ProgramDatabase.Login());

        public SymbolEditorTests()
        {
            EnsureDefaultUsers();
        }

        /// <summary>
        /// Side panel: the folder "Symbole" selected (which makes the panel's commands the shell's
        /// again), then Neu > Symbol, answering name and Symbol-ID; the editor opens.
        /// </summary>
        private static Func<bool>[] NewSymbol(string name, string symbolId)
        {
            return new[]
            {
                OnNode("Symbole", "newSymbolMenuItem"),
                Answer("RenameForm", DialogResult.OK, "nameTextBox", name),
                Answer("RenameForm", DialogResult.OK, "nameTextBox", symbolId),
            };
        }

        private static TabControl Tabs()
        {
            return Field<TabControl>(Open("MainForm"), "tabWorkspace");
        }

        private static IEnumerable<Control> SymbolViews()
        {
            return Tabs().TabPages.Cast<TabPage>().SelectMany(p => p.Controls.Cast<Control>()).Where(c => c.GetType().Name == "SymbolView");
        }

        /// <summary>Runs the action on the shown symbol editor of that symbol, once it is there.</summary>
        private static Func<bool> OnSymbolView(string name, Action<Control> action)
        {
            return OnView("SymbolView", view =>
            {
                if (Model(view).Name != name)
                    throw new InvalidOperationException("shown editor: " + Model(view).Name);
                action(view);
            });
        }

        private static Symbol Model(Control view)
        {
            return Field<Symbol>(view, "model");
        }

        private static void AddElement(Control view, string kind)
        {
            Find<ComboBox>(view, "elementKindComboBox").SelectedItem = kind;
            Find<Button>(view, "addElementButton").PerformClick();
        }

        private static Func<bool> ShowTab(Func<Control> view)
        {
            return () =>
            {
                Tabs().SelectedTab = (TabPage)view().Parent;
                return true;
            };
        }

        [Fact]
        public void ANewSymbolGetsAnElementAndIsStoredWithItsPicture()
        {
            string name = Unique("Symbol"), symbolId = Unique("T");
            Guid guid = Guid.Empty;
            string titleDirty = null, titleSaved = null;
            RunShell(new[] { LogIn() }
                .Concat(NewSymbol(name, symbolId))
                .Concat(new[]
                {
                    OnSymbolView(name, view =>
                    {
                        guid = Model(view).Guid;
                        AddElement(view, "Rechteck");
                        titleDirty = TabTitle(view);
                    }),
                    OnMainForm(Click("fileSaveMenuItem")),
                    OnSymbolView(name, view => titleSaved = TabTitle(view)),
                    OnMainForm(Click("fileExitMenuItem")),
                }).ToArray());

            Assert.Equal(name + "*", titleDirty);
            Assert.Equal(name, titleSaved);
            Symbol stored = symbolLib.GetSymbol(guid);
            Assert.Equal(symbolId, stored.SymbolLibId);
            SvgRectangle rectangle = Assert.IsType<SvgRectangle>(Assert.Single(Assert.Single(stored.SymbolLayers).SvgElements));
            Assert.Equal(40, rectangle.Width);
            using (Bitmap image = new Bitmap(new MemoryStream(stored.ImageData)))
            {
                Assert.Equal(new Size(60, 60), image.Size);
                // The rectangle's outline (black) is drawn at x = 10.
                Assert.Equal(255, image.GetPixel(10, 30).A);
                Assert.Equal(0, image.GetPixel(30, 30).A);
            }
        }

        /// <summary>
        /// Every kind of element added, the selected one's stroke width changed in the element
        /// control, the ellipse removed; a stroke opacity above 1 is shown as no transparency.
        /// </summary>
        [Fact]
        public void EveryKindOfElementIsAddedChangedRemovedAndStored()
        {
            string name = Unique("Elemente");
            Guid guid = Guid.Empty;
            double shownOpacity = -1;
            RunShell(new[] { LogIn() }
                .Concat(NewSymbol(name, Unique("T")))
                .Concat(new[]
                {
                    OnSymbolView(name, view =>
                    {
                        guid = Model(view).Guid;
                        foreach (string kind in new[] { "Rechteck", "Ellipse", "Linie", "Pfad", "Text", "Analoganzeige", "Skala" })
                            AddElement(view, kind);
                        Find<NumericUpDown>(view, "strokeWidthUpDown").Value = 3;
                        ListBox elements = Find<ListBox>(view, "elementsListBox");
                        Model(view).SymbolLayers[0].SvgElements[0].StrokeOpacity = 5;
                        elements.SelectedIndex = 0;
                        shownOpacity = (double)Find<NumericUpDown>(view, "strokeOpacityUpDown").Value;
                        elements.SelectedIndex = 1;
                        Find<Button>(view, "removeElementButton").PerformClick();
                    }),
                    OnMainForm(Click("fileSaveMenuItem")),
                    OnMainForm(Click("fileExitMenuItem")),
                }).ToArray());

            Assert.Equal(0, shownOpacity);
            List<SvgElement> stored = symbolLib.GetSymbol(guid).SymbolLayers[0].SvgElements.ToList();
            Assert.Equal(new[] { typeof(SvgRectangle), typeof(SvgLine), typeof(SvgPolygon), typeof(SvgText), typeof(SvgAnalog), typeof(SvgScale) },
                stored.Select(e => e.GetType()));
            Assert.Equal(1, stored[0].StrokeOpacity);
            Assert.Equal(3, stored[5].StrokeWidth);
        }

        /// <summary>
        /// A stored symbol opened from the tree is saved as a copy under a new name and Guid,
        /// which opens in its own editor; help opens for it.
        /// </summary>
        [Fact]
        public void AStoredSymbolOpensFromTheTreeAndIsSavedAsACopy()
        {
            string name = Unique("Vorlage"), copyName = name + " Kopie";
            Guid guid = Guid.Empty, copyGuid = Guid.Empty;
            RunShell(new[] { LogIn() }
                .Concat(NewSymbol(name, Unique("T")))
                .Concat(new[]
                {
                    OnSymbolView(name, view => AddElement(view, "Skala")),
                    OnMainForm(Click("fileSaveMenuItem")),
                    OnMainForm(Click("closeMenuItem")),
                    OnNode(name, "editMenuItem"),
                    OnSymbolView(name, view => guid = Model(view).Guid),
                    OnMainForm(Click("fileSaveAsMenuItem")),
                    Answer("RenameForm", DialogResult.OK, "nameTextBox", copyName),
                    OnSymbolView(copyName, view => copyGuid = Model(view).Guid),
                    OnMainForm(Click("helpMenuItem")),
                    ClosedWindow(f => f.Text == "Hilfe - Eigenschaften von Symbol bearbeiten"),
                    OnMainForm(Click("fileExitMenuItem")),
                }).ToArray());

            Symbol copy = symbolLib.GetSymbol(copyGuid);
            Assert.NotEqual(guid, copyGuid);
            Assert.Equal(copyName, copy.Name);
            Assert.IsType<SvgScale>(Assert.Single(copy.SymbolLayers[0].SvgElements));
            Assert.Equal(name, symbolLib.GetSymbol(guid).Name);
        }

        [Fact]
        public void AnElementCopiedInOneSymbolEditorIsPastedIntoAnother()
        {
            string first = Unique("Quelle"), second = Unique("Ziel");
            Control source = null, target = null;
            SvgElement copied = null;
            SvgElement pasted = null;
            RunShell(new[] { LogIn() }
                .Concat(NewSymbol(first, Unique("T")))
                .Concat(new[]
                {
                    OnSymbolView(first, view =>
                    {
                        source = view;
                        AddElement(view, "Ellipse");
                        copied = Model(view).SymbolLayers[0].SvgElements.Single();
                    }),
                })
                .Concat(NewSymbol(second, Unique("T")))
                .Concat(new[]
                {
                    OnSymbolView(second, view => target = view),
                    ShowTab(() => source),
                    OnSymbolView(first, view => Find<Button>(view, "copyElementButton").PerformClick()),
                    ShowTab(() => target),
                    OnSymbolView(second, view =>
                    {
                        Find<Button>(view, "pasteElementButton").PerformClick();
                        pasted = Model(view).SymbolLayers[0].SvgElements.SingleOrDefault();
                    }),
                    OnMainForm(Click("fileExitMenuItem")),
                    MessageBoxAnswered(DialogResult.No),
                    MessageBoxAnswered(DialogResult.No),
                }).ToArray());

            SvgCircle circle = Assert.IsType<SvgCircle>(pasted);
            Assert.Equal(((SvgCircle)copied).RadiusX, circle.RadiusX);
            Assert.NotEqual(copied.Guid, circle.Guid);
            Assert.NotSame(copied, circle);
        }

        /// <summary>
        /// A changed editor whose "speichern?" is cancelled keeps the shell open and logged in, and
        /// a clean editor asked after it stays open too.
        /// </summary>
        [Fact]
        public void ACancelledCloseOrLogoutKeepsTheShellAndEveryEditor()
        {
            string changed = Unique("Geändert"), clean = Unique("Sauber");
            int editorsAfterClose = 0, editorsAfterLogout = 0;
            string userAfterLogout = null;
            RunShell(new[] { LogIn() }
                .Concat(NewSymbol(changed, Unique("T")))
                .Concat(new[] { OnSymbolView(changed, view => AddElement(view, "Linie")) })
                .Concat(NewSymbol(clean, Unique("T")))
                .Concat(new[]
                {
                    OnSymbolView(clean, view => { }),
                    OnMainForm(Click("fileExitMenuItem")),
                    MessageBoxAnswered(DialogResult.Cancel),
                    OnMainForm(main => editorsAfterClose = SymbolViews().Count()),
                    OnMainForm(Click("fileDoLoginMenuItem")),
                    MessageBoxAnswered(DialogResult.Cancel),
                    OnMainForm(main =>
                    {
                        editorsAfterLogout = SymbolViews().Count();
                        userAfterLogout = UserStatus(main);
                    }),
                    OnMainForm(Click("fileExitMenuItem")),
                    MessageBoxAnswered(DialogResult.No),
                }).ToArray());

            Assert.Equal(2, editorsAfterClose);
            Assert.Equal(2, editorsAfterLogout);
            Assert.NotEqual("nicht angemeldet", userAfterLogout);
        }

        /// <summary>
        /// A save that fails (here: no Symbol-ID) stores nothing and keeps the tab marked; closing
        /// the tab with "Ja" then keeps the editor open.
        /// </summary>
        [Fact]
        public void AFailedSaveKeepsTheEditorChangedAndOpen()
        {
            string name = Unique("Ohne ID"), symbolId = Unique("T");
            Guid guid = Guid.Empty;
            string titleAfterSave = null, titleAfterClose = null;
            RunShell(new[] { LogIn() }
                .Concat(NewSymbol(name, symbolId))
                .Concat(new[]
                {
                    OnSymbolView(name, view =>
                    {
                        guid = Model(view).Guid;
                        AddElement(view, "Text");
                        Find<TextBox>(view, "symbolIdTextBox").Text = "";
                    }),
                    OnMainForm(Click("fileSaveMenuItem")),
                    OnSymbolView(name, view => titleAfterSave = TabTitle(view)),
                    OnMainForm(Click("closeMenuItem")),
                    MessageBoxAnswered(DialogResult.Yes),
                    OnSymbolView(name, view => titleAfterClose = TabTitle(view)),
                    OnMainForm(Click("fileExitMenuItem")),
                    MessageBoxAnswered(DialogResult.No),
                }).ToArray());

            Assert.Equal(name + "*", titleAfterSave);
            Assert.Equal(name + "*", titleAfterClose);
            Symbol stored = symbolLib.GetSymbol(guid);
            Assert.Equal(symbolId, stored.SymbolLibId);
            Assert.Empty(stored.SymbolLayers[0].SvgElements);
        }
    }
}
