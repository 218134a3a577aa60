/*
 * A transparent-background picture box that owns the image set through ThumbnailImage and, when
 * marked dirty, stretches an overlay image loaded from an embedded resource over itself. Replacing
 * the image or disposing the control disposes the previous image, and setting IsThumbnailDirty
 * repaints at once.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Reflection;

namespace EllelixEditorFramework
{
    public class aaPictureBox : PictureBox
    {
        protected Boolean m_bIsDirty;
        protected Image m_bmpDirty;

        public aaPictureBox()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            BackColor = Color.Transparent;

            m_bmpDirty = Image.FromStream(Assembly.GetExecutingAssembly().GetManifestResourceStream("EllelixEditorFramework.PreviewDirty.png"));
        }

        protected override void Dispose(Boolean disposing)
        {
            // This disposes the displayed image too, so callers must not reuse an image they
            // handed over.
            ResetImage();

            if (m_bmpDirty != null)
            {
                m_bmpDirty.Dispose();
                m_bmpDirty = null;
            }

            base.Dispose(disposing);
        }

        public Image ThumbnailImage
        {
            get { return Image; }
            // Setting the same image again keeps it; another image replaces and disposes the old one.
            set { if (value != Image) ResetImage(); Image = value; }
        }

        public Boolean IsThumbnailDirty
        {
            get { return m_bIsDirty; }
            set { m_bIsDirty = value; Refresh(); }
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);

            if (m_bIsDirty && m_bmpDirty != null)
                pe.Graphics.DrawImage(m_bmpDirty, 0, 0, Width, Height);
        }

        private void ResetImage()
        {
            Image bmpOld = Image;
            // The image is detached before disposal so a disposed image is never painted.
            Image = null;
            if (bmpOld != null)
                bmpOld.Dispose();
        }

    }
}
