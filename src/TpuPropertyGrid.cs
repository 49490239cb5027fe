/*
 * Flattens a tree of ITpuPropertyItem into rows, an expanded item followed by its children, and
 * keeps one selected item plus the index of the first row shown. The key and mouse handlers
 * rebuild the row list on each event, move the selection within it and scroll so that the
 * selection stays in view. Painting walks the tree in the same order, so each item lands on the
 * row the handlers counted for it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace DRAVEVIO.Robotics.Paint.TPU.Controls
{
    /// <summary>
    /// Shows Items as a tree, the children of an expanded item indented below it, with one
    /// selected row. Up and Down move the selection, Enter raises OnEnter with the selected item.
    /// </summary>
    public class TpuPropertyGrid : TpuControlBase
    {
        /// <summary>
        /// Pixels each nesting level shifts a row to the right; the expander sign sits at the
        /// level's offset and the name one INDENT further.
        /// </summary>
        private const int INDENT = 12;

        private List<ITpuPropertyItem> m_lstItems = new List<ITpuPropertyItem>();
        private ITpuPropertyItem m_SelectedItem;
        /// <summary>
        /// Index in the flattened rows of the row drawn at the top; 0 shows from the first item.
        /// </summary>
        private int m_nTopRow;

        public new event Handler<TpuPropertyGrid, ITpuPropertyItem> OnEnter;

        public TpuPropertyGrid()
        {
            SetStyle(ControlStyles.Selectable, true);
        }

        #region Properties

        public IList<ITpuPropertyItem> Items
        {
            get { return m_lstItems; }
        }

        /// <summary>
        /// Shows the selected row also while the grid has no focus.
        /// </summary>
        public bool AlwaysShowCursor { get; set; }

        public bool Border { get; set; }

        public BorderFrame BorderFrame { get; set; }

        public bool ReadOnly { get; set; }

        public bool ShowTypeColumn { get; set; }

        /// <summary>
        /// Highlights the whole selected row instead of its name column only.
        /// </summary>
        public bool WholeLineSelect { get; set; }

        public int WidthName { get; set; }

        public int WidthType { get; set; }

        #endregion

        public void SelectRoot()
        {
            // An empty grid leaves no selection, and resetting the top row scrolls back to the
            // start.
            m_SelectedItem = m_lstItems.Count > 0 ? m_lstItems[0] : null;
            m_nTopRow = 0;
        }

        /// <summary>
        /// Scrolls so that the selected row lies within the grid.
        /// </summary>
        public void EnsureSelectionIsVisible()
        {
            int nRow = GetRows().IndexOf(m_SelectedItem);
            // With a 13-pixel font, rows are 17 pixels high, so a 170-pixel grid holds 10 rows;
            // Max keeps at least one row for a grid lower than a row.
            int nVisibleRows = Math.Max(1, ClientSize.Height / RowHeight);
            // A selection that is null, or hidden under a collapsed item, is not among the rows,
            // and the scroll stays as it is.
            if (nRow < 0)
                return;
            // Scrolls up to put the row at the top, or down just far enough to make it the last
            // row shown: row 12 with 10 visible rows gives top row 3.
            if (nRow < m_nTopRow)
                m_nTopRow = nRow;
            else if (nRow >= m_nTopRow + nVisibleRows)
                m_nTopRow = nRow - nVisibleRows + 1;
        }

        private int RowHeight
        {
            // Four pixels above the font height; the text is drawn 2 pixels below each row's top.
            get { return Font.Height + 4; }
        }

        /// <summary>
        /// The rows as they are shown: each item followed by the rows of its children while it is
        /// expanded.
        /// </summary>
        private List<ITpuPropertyItem> GetRows()
        {
            List<ITpuPropertyItem> lstRows = new List<ITpuPropertyItem>();
            AddRows(m_lstItems, lstRows);
            return lstRows;
        }

        private void AddRows(IList<ITpuPropertyItem> lstItems, List<ITpuPropertyItem> lstRows)
        {
            foreach (ITpuPropertyItem item in lstItems)
            {
                lstRows.Add(item);
                // A collapsed item adds only itself, hiding its whole subtree.
                if (item.Expanded)
                    AddRows(item.Children, lstRows);
            }
        }

        protected override bool IsInputKey(Keys keyData)
        {
            // Claims the arrow keys and Enter so that they reach OnKeyDown instead of moving
            // focus.
            return keyData == Keys.Up || keyData == Keys.Down || keyData == Keys.Enter || base.IsInputKey(keyData);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            List<ITpuPropertyItem> lstRows = GetRows();
            // IndexOf gives -1 when nothing is selected; Down then selects row 0, because -1 is
            // below the last index, while Up does nothing. At the first or last row, Up or Down
            // keeps the selection.
            int nRow = lstRows.IndexOf(m_SelectedItem);

            if (e.KeyCode == Keys.Up && nRow > 0)
                m_SelectedItem = lstRows[nRow - 1];
            else if (e.KeyCode == Keys.Down && nRow < lstRows.Count - 1)
                m_SelectedItem = lstRows[nRow + 1];
            else if (e.KeyCode == Keys.Enter && m_SelectedItem != null && OnEnter != null)
                OnEnter(this, m_SelectedItem);
            // Runs for every key, so the scroll and the repaint follow any change.
            EnsureSelectionIsVisible();
            Invalidate();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Focus();
            List<ITpuPropertyItem> lstRows = GetRows();
            // Maps the click height to a row: with top row 3 and 17-pixel rows, a click at Y 40
            // picks row 3 + 2 = 5. A click below the last row keeps the current selection.
            int nRow = m_nTopRow + e.Y / RowHeight;
            if (nRow < lstRows.Count)
                m_SelectedItem = lstRows[nRow];
            Invalidate();
        }

        protected override void DoDrawGraphics(DrawEventArgs e, Rectangle rcClient)
        {
            base.DoDrawGraphics(e, rcClient);
            // Starts above the client area by the rows scrolled away, so with top row 3 and
            // 17-pixel rows the first item begins at Top - 51.
            int nY = rcClient.Top - m_nTopRow * RowHeight;
            DrawRows(e.Graphics, m_lstItems, 0, ref nY, rcClient);
            if (Border)
                e.Graphics.DrawRectangle(Pens.Black, rcClient.X, rcClient.Y, rcClient.Width - 1, rcClient.Height - 1);
        }

        private void DrawRows(Graphics graphics, IList<ITpuPropertyItem> lstItems, int nLevel, ref int nY, Rectangle rcClient)
        {
            foreach (ITpuPropertyItem item in lstItems)
            {
                // Only rows that overlap the client area are drawn, yet every row still advances
                // nY, so the rows after it keep their place.
                if (nY + RowHeight > rcClient.Top && nY < rcClient.Bottom)
                {
                    int nX = rcClient.Left + nLevel * INDENT;
                    // The highlight spans the full width with WholeLineSelect, and otherwise only
                    // WidthName pixels from the left edge.
                    Rectangle rcRow = new Rectangle(rcClient.Left, nY, WholeLineSelect ? rcClient.Width : WidthName, RowHeight);
                    // Without focus, the selection is painted only when AlwaysShowCursor is set.
                    bool bSelected = item == m_SelectedItem && (AlwaysShowCursor || Focused);

                    if (bSelected)
                        graphics.FillRectangle(SystemBrushes.Highlight, rcRow);
                    else if (item.BackgroundBrush != null)
                        graphics.FillRectangle(item.BackgroundBrush, rcRow);

                    Brush brush = bSelected ? SystemBrushes.HighlightText : GdiProxy.BlackBrush;
                    // Only items with children get a sign: "-" while expanded, "+" while
                    // collapsed.
                    if (item.Children.Count > 0)
                        graphics.DrawString(item.Expanded ? "-" : "+", Font, brush, nX, nY + 2);
                    // The name box ends at WidthName, where the type column begins, so deeper
                    // names get less width.
                    graphics.DrawString(item.Name, Font, brush, new RectangleF(nX + INDENT, nY + 2, WidthName - nX - INDENT, RowHeight));
                    if (ShowTypeColumn)
                        graphics.DrawString(item.Type, Font, brush, new RectangleF(WidthName, nY + 2, WidthType, RowHeight));
                }
                // nY is passed by ref, so the child rows drawn by the nested call push the
                // following siblings down.
                nY += RowHeight;
                if (item.Expanded)
                    DrawRows(graphics, item.Children, nLevel + 1, ref nY, rcClient);
            }
        }
    }
}
