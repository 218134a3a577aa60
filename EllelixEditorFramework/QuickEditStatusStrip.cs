using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace EllelixEditorFramework
{
   /// <summary>
   /// Displays the Line and Column on the status strip.
   /// </summary>
   public class QuickEditStatusStrip : StatusStrip
   {
      #region Private Member Variables & controls
      //texrt controls for status strip
      private ToolStripStatusLabel m_lineLabel;
      private ToolStripStatusLabel m_lineValueLabel;
      private ToolStripStatusLabel m_columnLabel;
      private ToolStripStatusLabel m_columnValueLabel;

      //script text editor control
      private QuickEditTextEditor m_editor;
      private EventHandler m_selectionChanged;
      #endregion

      #region Constructor and Destructor
      public QuickEditStatusStrip()
      {
         InitializeComponent();
      }
      /// <summary>
      /// QuickDeploy script Editor StatusStrip's Deconstructor
      /// </summary>
      /// <param name="disposing">disposing flag</param>
      protected override void Dispose(bool disposing)
      {
         base.Dispose(disposing);

         // These are cleared after base.Dispose, leaving the strip with no references to the
         // labels or the editor, and the editor with no handler of the strip.
         m_lineLabel = null;
         m_lineValueLabel = null;
         m_columnLabel = null;
         m_columnValueLabel = null;
         ScriptEditor = null;
      }
      #endregion

      #region InitializeComponent
      /// <summary>
      /// QuickDeploy initialize component method
      /// </summary>
      private void InitializeComponent()
      {
         //instantiate controls
         m_lineLabel = new ToolStripStatusLabel();
         m_lineValueLabel = new ToolStripStatusLabel();
         m_columnLabel = new ToolStripStatusLabel();
         m_columnValueLabel = new ToolStripStatusLabel();

         SuspendLayout();

         //line label
         m_lineLabel.AutoSize = false;
         m_lineLabel.Name = "m_lineLabel";
         m_lineLabel.Size = new System.Drawing.Size(40, 17);
         m_lineLabel.Text = "Line:";
         m_lineLabel.Visible = true;

         //line value label
         m_lineValueLabel.AutoSize = false;
         m_lineValueLabel.Name = "m_lineValueLabel";
         m_lineValueLabel.Size = new System.Drawing.Size(35, 17);
         m_lineValueLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
         m_lineValueLabel.Text = "1";
         m_lineValueLabel.Visible = true;

         //column label
         m_columnLabel.AutoSize = false;
         m_columnLabel.Name = "m_columnLabel";
         m_columnLabel.Size = new System.Drawing.Size(30, 17);
         m_columnLabel.Text = "Col:";
         m_columnLabel.Visible = true;

         //column value label
         m_columnValueLabel.AutoSize = false;
         m_columnValueLabel.Name = "m_columnValueLabel";
         m_columnValueLabel.Size = new System.Drawing.Size(35, 17);
         m_columnValueLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
         m_columnValueLabel.Text = "1";
         m_columnValueLabel.Visible = true;

         //add controls to strip
         Items.AddRange(new ToolStripItem[] {
            m_lineLabel,
            m_lineValueLabel,
            m_columnLabel,
            m_columnValueLabel});

         RenderMode = ToolStripRenderMode.Professional;
         Size = new System.Drawing.Size(330, 22);

         this.SizingGrip = false;

         ResumeLayout(false);
      }
      #endregion

      #region Public Methods and Properties
      /// <summary>
      /// Sets or Gets the Line label
      /// </summary>
      public string LineLabel
      {
         get { return m_lineLabel.Text; }
         // AutoSize is off, so the caption keeps its 40-pixel width and longer text may not fit.
         set { m_lineLabel.Text = value; }
      }

      /// <summary>
      /// Sets or Gets the Columns label
      /// </summary>
      public string ColumnLabel
      {
         get { return m_columnLabel.Text; }
         // AutoSize is off, so the caption keeps its 30-pixel width and longer text may not fit.
         set { m_columnLabel.Text = value; }
      }

      /// <summary>
      /// Gets or Sets the script editor control
      /// </summary>
      public QuickEditTextEditor ScriptEditor
      {
         get { return m_editor; }
         set
         {
            // The handler is taken off the editor being replaced.
            if (m_editor != null)
               m_editor.SelectionChanged -= m_selectionChanged;
            m_editor = value;

            // A null editor is only stored, and no handler is attached.
            if (m_editor != null)
            {
               //register to editor's selection change event
               m_editor.SelectionChanged += m_selectionChanged = delegate(object o, EventArgs e)
               {
                  // The editor and labels are read when the event fires, so the first selection
                  // change replaces the initial "1" values.
                  m_lineValueLabel.Text = m_editor.Line.ToString();
                  m_columnValueLabel.Text = m_editor.Column.ToString();
               };
            }
         }
      }
      #endregion
   }
}
