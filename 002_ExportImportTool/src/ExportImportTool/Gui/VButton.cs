/*
 * A flat button drawn with stretched background images that change with its state. The normal
 * image shows at rest, the hover image while the pointer is over it or it has focus, and the
 * pressed image while a mouse button, Return or Space is held down. Pressing also adds one pixel
 * of right padding, and releasing removes it. The style and all handlers are set up once in the
 * constructor.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace ExportImportTool.Gui
{
    public class VButton : Button
    {
        public VButton()
        {
            ApplyStyle();
        }

        private void ApplyStyle()
        {
            BackgroundImage = Properties.Resources.pushbutton;
            BackgroundImageLayout = ImageLayout.Stretch;
            FlatStyle = FlatStyle.Flat;
            // A border of zero together with the flat style leaves the background image as the
            // only visible frame.
            FlatAppearance.BorderSize = 0;
            Margin = new Padding(0);
            Font = new Font("Verdana", 8f, FontStyle.Bold);

            MouseEnter += new EventHandler(OnButtonHoverBegin);
            MouseLeave += new EventHandler(OnButtonHoverEnd);
            // Getting and losing focus reuse the hover handlers, so a keyboard-focused button
            // looks hovered.
            Enter += new EventHandler(OnButtonHoverBegin);
            Leave += new EventHandler(OnButtonHoverEnd);
            MouseDown += new MouseEventHandler(OnButtonMouseDownBegin);
            MouseUp += new MouseEventHandler(OnButtonMouseDownEnd);
            KeyDown += new KeyEventHandler(OnButtonKeyDownBegin);
            KeyUp += new KeyEventHandler(OnButtonKeyDownEnd);
        }

        private void OnButtonHoverBegin(object sender, System.EventArgs e)
        {
            BackgroundImage = Properties.Resources.pushbutton_hover;
        }

        private void OnButtonHoverEnd(object sender, System.EventArgs e)
        {
            BackgroundImage = Properties.Resources.pushbutton;
        }

        private void OnButtonMouseDownBegin(object sender, MouseEventArgs e) 
        {
            BackgroundImage = Properties.Resources.pushbutton_pressed;
            // The extra pixel of right padding shifts the content slightly while pressed, and the
            // release handlers remove it.
            Padding = new Padding(0, 0, 1, 0);
        }

        private void OnButtonMouseDownEnd(object sender, MouseEventArgs e) 
        {
            // On release the hover image returns, not the normal one, because the pointer is
            // assumed to still be over the button.
            BackgroundImage = Properties.Resources.pushbutton_hover;
            Padding = new Padding(0, 0, 0, 0);
        }

        private void OnButtonKeyDownBegin(object sender, KeyEventArgs e) 
        {
            // Only Return and Space give the pressed look, since other keys do not click a button.
            if(e.KeyCode == Keys.Return || e.KeyCode == Keys.Space)
            {
                BackgroundImage = Properties.Resources.pushbutton_pressed;
                Padding = new Padding(0, 0, 1, 0);
            }
        }

        private void OnButtonKeyDownEnd(object sender, KeyEventArgs e) 
        {
            // Releasing any key, not only Return or Space, resets to the hover image and clears
            // the padding.
            BackgroundImage = Properties.Resources.pushbutton_hover;
            Padding = new Padding(0, 0, 0, 0);
        }
    }
}
