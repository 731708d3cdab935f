/*
 * Clicks the wizard's navigation buttons while a presenter is attached to the form, checking which
 * step is shown and which of Previous, Next and Finish are enabled after each move.
 */
using System.Linq;
using System.Windows.Forms;
using ExportImportTool.Gui;
using ExportImportTool.MVP;
using Xunit;

namespace ExportImportTool.Tests
{
    /// <summary>
    /// xUnit runs tests that share this collection name one at a time.
    /// </summary>
    [Collection("Database")]
    public class WizardTests
    {
        [Fact]
        public void PresenterWalksFromTheStrategyToTheTargetAndSourceFileSteps()
        {
            using (var form = new MainForm())
            {
                var presenter = new MainPresenter(form);
                form.Show();
                VButton previous = Button(form, "ButtonPrevious"), next = Button(form, "ButtonNext"), finish = Button(form, "ButtonFinish");

                Assert.IsType<ChooseStrategyWizardStep>(form.CurrentWizardStep);
                Assert.Equal(new[] { false, true, false }, new[] { previous.Enabled, next.Enabled, finish.Enabled });

                next.PerformClick();
                WizardStep target = form.CurrentWizardStep;
                Assert.IsType<ChooseTargetFileWizardStep>(target);
                Assert.True(previous.Enabled);

                previous.PerformClick();
                Assert.IsType<ChooseStrategyWizardStep>(form.CurrentWizardStep);
                Assert.False(previous.Enabled);
                // Going back must dispose the step that was left.
                Assert.True(target.IsDisposed);

                ((RadioButton)form.CurrentWizardStep.Controls.Find("radioButtonImport", true).Single()).Checked = true;
                // With import checked, Next leads to the source file step rather than the target
                // file step.
                next.PerformClick();
                Assert.IsType<ChooseSourceFileWizardStep>(form.CurrentWizardStep);
                Assert.Equal(new[] { true, true, false }, new[] { previous.Enabled, next.Enabled, finish.Enabled });

                presenter.Dispose();
            }
        }

        private static VButton Button(Form form, string key)
        {
            // Only the form's direct child controls are searched, and Single throws unless exactly
            // one button's text equals the translated key.
            return form.Controls.OfType<VButton>().Single(button => button.Text == Translator.GetString(key));
        }
    }
}
