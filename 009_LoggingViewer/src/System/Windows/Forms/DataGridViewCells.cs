/*
 * A custom grid cell and column show a cell value (a scalar, a multi-line string or nested arrays)
 * as a fully expanded tree. Every cell on a thread shares one off-screen TreeView: Paint fills it
 * through exploreArray, draws it into a bitmap and copies that bitmap into the cell bounds, and
 * HitTest fills it the same way before testing a point. exploreArray adds one node per element
 * until the column's MaxEntries is reached, then reports false, and Paint marks that case with a
 * light coral background. GetPreferredSize measures a detached tree and caches the size per value
 * in the column's cachedRowSize, which the MaxEntries setter clears. GetFormattedValue supplies
 * null and empty-string tokens, and a JSON text outside display and parsing contexts.
 */
using LogistikInterface.LIMessage;
using System.CodeDom;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace System.Windows.Forms
{
    internal class DataGridViewTreeViewCell : DataGridViewCell
    {
        /// <summary>
        /// One TreeView per thread, created lazily by the constructor on the first cell built on
        /// that thread; each cell reuses it for drawing and hit testing.
        /// </summary>
        [ThreadStatic]
        private static TreeView tv = null;

        /// <summary>
        /// These three fields remember the last value and collection the instance exploreArray
        /// filled, compared by reference, together with its result, so repeated paints of the same
        /// value skip the rebuild.
        /// </summary>
        private static bool lastExploredResult = false;

        private static object lastExploredValue = null;
        private static TreeNodeCollection lastExploredCollection = null;

        public DataGridViewTreeViewCell()
            : base()
        {
            if (tv == null)
            {
                tv = new TreeView
                {
                    BorderStyle = BorderStyle.None,
                    Scrollable = false,
                    ShowPlusMinus = false
                };
            }
        }

        /// <summary>
        /// Returning null means the cell offers no editing control.
        /// </summary>
        public override Type EditType { get { return null; } }

        /// <summary>
        /// Get the data type of the value that the cell contains.
        /// </summary>
        public override Type ValueType
        {
            get { return base.ValueType ?? typeof(object); }
        }

        public override Type FormattedValueType
        {
            get
            {
                return typeof(string);
            }
        }

        /// <summary>
        /// Shared by all cells; GetFormattedValueClipboard sets MaxJsonLength on it before each
        /// serialization.
        /// </summary>
        private static readonly System.Web.Script.Serialization.JavaScriptSerializer Serializer = new System.Web.Script.Serialization.JavaScriptSerializer();
        /// <summary>
        /// Supplies C# type names for node labels, for example "int" for Int32 and "int[]" for an
        /// Int32 array.
        /// </summary>
        private static readonly Microsoft.CSharp.CSharpCodeProvider provider = new Microsoft.CSharp.CSharpCodeProvider();

        /// <summary>
        /// Returns true when it has replaced value with the final text, and false to let the base
        /// class format it.
        /// </summary>
        private bool GetFormattedValueClipboard(ref object value, DataGridViewDataErrorContexts context)
        {
            // This is the display value that shows when the CellValue is null.
            if (value == null || value is DBNull)
            {
                value = "<null>";
                return true;
            }

            if (value is string && string.Empty.Equals(value))
            {
                value = "<string.Empty>";
                return true;
            }

            // if the caller is not trying format for display, sorting and etc, fill with fomatted value and return
            if ((context & (DataGridViewDataErrorContexts.Display | DataGridViewDataErrorContexts.Parsing)) == 0)
            {
                // Clipboard content gets an unlimited length; other non-display contexts are
                // capped at 512 characters, and output beyond the cap makes the serializer throw.
                DataGridViewTreeViewCell.Serializer.MaxJsonLength = (context & DataGridViewDataErrorContexts.ClipboardContent) != 0 ? int.MaxValue : 512;

                Text.StringBuilder sb = new Text.StringBuilder();

                try
                {
                    DataGridViewTreeViewCell.Serializer.Serialize(value, sb);
                }
                catch
                {
                    // On a serialization failure, such as the length cap being exceeded, "..." is
                    // appended to whatever the builder already holds.
                    sb.Append("...");
                }

                // The JSON text is passed through
                // LoggingViewer.Extensions.DecodeEncodedNonAsciiCharacters before it is returned.
                value = LoggingViewer.Extensions.DecodeEncodedNonAsciiCharacters(sb.ToString());
                return true;
            }

            return false;
        }

        protected override object GetFormattedValue(object value, int rowIndex, ref DataGridViewCellStyle cellStyle, TypeConverter valueTypeConverter, TypeConverter formattedValueTypeConverter, DataGridViewDataErrorContexts context)
        {
            if (this.GetFormattedValueClipboard(ref value, context))
                return value;

            return base.GetFormattedValue(value, rowIndex, ref cellStyle, valueTypeConverter, formattedValueTypeConverter, context);
        }

        /// <summary>
        /// Supply a non-null value for a new row.
        /// </summary>
        public override object DefaultNewRowValue
        {
            get
            {
                // A plain object counts as a base type, so a new row shows a single leaf node
                // rather than "<null>".
                return new object();
            }
        }


        /// <summary>
        /// Rebuilds the shared tree from this row's value; the memo in exploreArray skips the
        /// rebuild when the same value was last put into tv.Nodes.
        /// </summary>
        private void FillTreeView(int rowIndex)
        {
            tv.BeginUpdate();

            object value = GetValue(rowIndex);
            DataGridViewTreeViewColumn col = (DataGridViewTreeViewColumn)this.OwningColumn;

            this.exploreArray(value, tv.Nodes, col);
            tv.ExpandAll();

            tv.EndUpdate();
        }

        /// <summary>
        /// Fills the shared tree with this row's value first, so x and y are tested against the
        /// same layout that Paint draws from the bitmap's origin.
        /// </summary>
        public TreeViewHitTestInfo HitTest(int rowIndex, int x, int y)
        {
            this.FillTreeView(rowIndex);
            return tv.HitTest(x, y);
        }

        protected override Size GetPreferredSize(Graphics graphics, DataGridViewCellStyle cellStyle, int rowIndex, Size constraintSize)
        {
            DataGridViewTreeViewColumn col = (DataGridViewTreeViewColumn)this.OwningColumn;

            Size resultingSize;

            // Null is replaced with DBNull.Value because Dictionary does not accept null keys.
            object value = GetValue(rowIndex) ?? DBNull.Value;

            if (!col.cachedRowSize.TryGetValue(value, out resultingSize))
            {
                // A detached node is used so measuring does not disturb the shared TreeView's
                // contents.
                TreeNode node = new TreeNode();
                this.exploreArray(value, node.Nodes, col);

                resultingSize = this.calculatePreferedSize(node);
                col.cachedRowSize.Add(value, resultingSize);
            }

            // A constraint of 0 means unconstrained in that direction; otherwise the cached size
            // is clipped, e.g. a width of 300 with a constraint of 200 gives 200.
            if (constraintSize.Width != 0)
                resultingSize.Width = Math.Min(resultingSize.Width, constraintSize.Width);

            if (constraintSize.Height != 0)
                resultingSize.Height = Math.Min(resultingSize.Height, constraintSize.Height);

            return resultingSize;
        }

        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex, DataGridViewElementStates cellState, object value, object formattedValue, string errorText, DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            if (this.DataGridView == null)
                return;

            // Paint everything except content foreground and error icon.
            base.Paint(graphics, clipBounds, cellBounds, rowIndex, cellState, value, formattedValue, errorText, cellStyle, advancedBorderStyle, paintParts & ~(DataGridViewPaintParts.ContentForeground | DataGridViewPaintParts.ErrorIcon));

            if ((paintParts & DataGridViewPaintParts.Border) != 0)
                this.PaintBorder(graphics, clipBounds, cellBounds, cellStyle, advancedBorderStyle);

            bool cellSelected = ((cellState & DataGridViewElementStates.Selected) != 0);
            if ((paintParts & DataGridViewPaintParts.Background) != 0)
            {
                // The back color is set only when the background part is requested; otherwise the
                // tree keeps the color from its previous use.
                tv.BackColor = GetBackColor(cellStyle, paintParts, cellSelected);
            }

            tv.BeginUpdate();
            if ((paintParts & DataGridViewPaintParts.ContentForeground) != 0)
            {
                DataGridViewTreeViewColumn col = (DataGridViewTreeViewColumn)this.OwningColumn;

                // A false result means the MaxEntries limit cut the tree short, which an
                // unselected cell marks with a light coral background.
                if (!this.exploreArray(value, tv.Nodes, col))
                {
                    if (!cellSelected)
                        tv.BackColor = Color.LightCoral;
                }

                tv.ExpandAll();
            }

            // The image is one pixel narrower and shorter than the cell bounds, and the tree is
            // sized to match before it is drawn.
            cellBounds.Width--;
            cellBounds.Height--;

            tv.Width = cellBounds.Width;
            tv.Height = cellBounds.Height;
            tv.ForeColor = (cellSelected) ? cellStyle.SelectionForeColor : cellStyle.ForeColor;

            tv.EndUpdate();

            // The tree is drawn into an off-screen bitmap, which is then copied into the cell
            // rectangle; the bitmap is disposed after the copy.
            using (Bitmap bitmap = new Bitmap(cellBounds.Width, cellBounds.Height))
            {
                tv.DrawToBitmap(bitmap, new Rectangle(0, 0, bitmap.Width, bitmap.Height));

                graphics.DrawImage(bitmap, cellBounds, new Rectangle(0, 0, bitmap.Width, bitmap.Height), GraphicsUnit.Pixel);
            }
        }

        /// <summary>
        /// The selection color applies only when the cell is selected and the SelectionBackground
        /// part is being painted.
        /// </summary>
        private static Color GetBackColor(DataGridViewCellStyle cellStyle, DataGridViewPaintParts paintParts, bool cellSelected)
        {
            Color cellColor;

            if ((paintParts & DataGridViewPaintParts.SelectionBackground) != 0 && cellSelected)
            {
                cellColor = cellStyle.SelectionBackColor;
            }
            else
            {
                cellColor = cellStyle.BackColor;
            }

            // A datagridview uses opaque default
            if (cellColor.A < 255)
            {
                // Keeps the RGB values and sets alpha to 255, so (128, 10, 20, 30) becomes (255,
                // 10, 20, 30).
                cellColor = Color.FromArgb(255, cellColor);
            }

            return cellColor;
        }

        private Size calculatePreferedSize(TreeNode node)
        {
            // Counts every node below the root, nested ones included, so 3 nodes with an
            // ItemHeight of 16 give a height of 48; the root itself adds nothing.
            int height = node.GetNodeCount(true) * tv.ItemHeight;
            int width = 0;

            // Top-level nodes start at 3 plus one indent, and each deeper level adds one more
            // Indent.
            getSizeRecursive(node.Nodes, 3 + tv.Indent, ref width);

            return new Size(width, height);
        }

        /// <summary>
        /// Widens width to the largest measured text width plus its level's offset; with Indent 19,
        /// a top-level text 100 pixels wide gives 122.
        /// </summary>
        private static void getSizeRecursive(TreeNodeCollection collection, int offset, ref int width)
        {
            foreach (TreeNode node in collection)
            {
                TreeNodeCollection children = node.Nodes;

                if (children.Count > 0)
                    getSizeRecursive(children, offset + tv.Indent, ref width);

                int nodeWidth = TextRenderer.MeasureText(node.Text, tv.Font).Width;
                width = Math.Max(width, nodeWidth + offset);
            }
        }

        /// <summary>
        /// Clears the target collection and fills it from value using the column's settings,
        /// returning the memoized result when the same value and collection were used last time.
        /// </summary>
        private bool exploreArray(object value, TreeNodeCollection collection, DataGridViewTreeViewColumn column)
        {
            if (DataGridViewTreeViewCell.lastExploredValue == value && DataGridViewTreeViewCell.lastExploredCollection == collection)
            {
                return DataGridViewTreeViewCell.lastExploredResult;
            }

            DataGridViewTreeViewCell.lastExploredValue = value;
            DataGridViewTreeViewCell.lastExploredCollection = collection;

            int elemCount = 0;
            collection.Clear(); // clear old entries before calculating new ones

            DataGridViewTreeViewCell.lastExploredResult = DataGridViewTreeViewCell.exploreArray(value, collection, column.SkipFirstLevelHierarchy, column.MaxEntries, column.ShowDataTypeForEntries, ref elemCount);
            return DataGridViewTreeViewCell.lastExploredResult;
        }

        /// <summary>
        /// Walks value recursively and adds one node per element. elemCount is shared through every
        /// level and checked before each addition, so the result is false as soon as elemMax nodes
        /// exist. For example, with elemMax 25 and an array of 30 ints, the container node plus 24
        /// ints fill the limit and the 25th int returns false.
        /// </summary>
        public static bool exploreArray(object value, TreeNodeCollection collection, bool skipFirstLevelHierarchy, int elemMax, bool showEntryTypes, ref int elemCount)
        {
            const int EXTENNDED_TEXT_MAXLENGTH = 256;
            // Text longer than 259 characters is cut to 256 characters followed by "..."; text up
            // to 259 characters is kept in full.
            const int EXTENNDED_ALLOW_MAXLENGTH = 3 + EXTENNDED_TEXT_MAXLENGTH;


            if (elemCount >= elemMax)
                return false;

            if (value == null || value is DBNull)
            {
                collection.Add("<null>").Tag = null;
                ++elemCount;
                return true;
            }

            var stringVal = value as string;

            if (stringVal != null && string.Empty.Equals(value))
            {
                collection.Add("<string.Empty>").Tag = string.Empty;
                ++elemCount;
                return true;
            }

            var type = value.GetType();

            // DateTime and UnknownObject get short fixed labels; every other type takes the C#
            // name given by the code provider.
            string typeStr = (type == typeof(DateTime)) ? "datetime" : (type == typeof(UnknownObject)) ? "unkn.obj" : DataGridViewTreeViewCell.provider.GetTypeOutput(new CodeTypeReference(type));

            if (stringVal != null && stringVal.Contains(Environment.NewLine))
            {

                // A multi-line string becomes an array of its lines, which the array branch below
                // then lists with one node per line and no type prefixes.
                value = stringVal.Split(new string[] { Environment.NewLine }, StringSplitOptions.None);
                typeStr += " (splitted)";

                showEntryTypes = false;
            } 
            else if (DataGridViewTreeViewCell.isBaseType(type))
            {
                // A leaf reads "typeName: value" when entry types are shown, e.g. "int: 42", and
                // otherwise just the value.
                string val = (showEntryTypes ? typeStr + ": " : string.Empty) + value;

                var node = collection.Add(val);
                node.Tag = value;

                if (val.Length > EXTENNDED_ALLOW_MAXLENGTH)
                {
                    // An overlong leaf keeps its full text in the tooltip and is drawn in red to
                    // show that it was cut.
                    node.ToolTipText = val;
                    node.Text = val.Substring(0, EXTENNDED_TEXT_MAXLENGTH) + "...";
                    node.ForeColor = Color.Red;
                }

                ++elemCount;
                return true;
            }

            var childCollection = collection;

            // When the first level is skipped, the elements go straight into the given collection
            // with no container node; recursive calls always pass false, so only the outermost
            // level can be skipped.
            if (!skipFirstLevelHierarchy)
            {
                var node = collection.Add(typeStr);
                // For a split string, Tag keeps the original string rather than the array of
                // lines.
                node.Tag = stringVal ?? value;
                ++elemCount;

                childCollection = node.Nodes;
            }

            // Every value that reaches this point is enumerated as an Array, and the first element
            // that hits the limit stops the whole walk.
            foreach (object val in (Array)value)
            {
                if (!DataGridViewTreeViewCell.exploreArray(val, childCollection, false, elemMax, showEntryTypes, ref elemCount))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// These types are shown as single leaf nodes; everything else goes to the array branch.
        /// </summary>
        private static bool isBaseType(Type type)
        {
            return type != null
                && ( type.IsPrimitive
                  || type == typeof(object)
                  || type == typeof(UnknownObject)
                  || type == typeof(string)
                  || type == typeof(DateTime)
                  );
        }

        private static bool PartPainted(
                DataGridViewPaintParts paintParts,
                DataGridViewPaintParts paintPart)
        {
            return (paintParts & paintPart) != 0;
        }
    }

    internal class DataGridViewTreeViewColumn : DataGridViewColumn
    {
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Category("Verhalten")]
        [DefaultValue(false)]
        public bool SkipFirstLevelHierarchy { get; set; }

        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Category("Verhalten")]
        [DefaultValue(true)]
        public bool ShowDataTypeForEntries { get; set; }

        /// <summary>
        /// Backing field for MaxEntries; its initial 25 matches the DefaultValue attribute.
        /// </summary>
        private int max_entries = 25;

        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Category("Verhalten")]
        [DefaultValue(25)]
        public int MaxEntries
        {
            get { return max_entries; }
            set
            {
                max_entries = value;
                // Cached sizes depend on how many nodes are built, so a new limit invalidates all
                // of them.
                this.cachedRowSize.Clear(); // reset if user has changed this value
            }
        }

        /// <summary>
        /// Preferred cell sizes keyed by cell value, filled and read by
        /// DataGridViewTreeViewCell.GetPreferredSize.
        /// </summary>
        internal Dictionary<object, Size> cachedRowSize = new Dictionary<object, Size>();

        public DataGridViewTreeViewColumn()
            : base(new DataGridViewTreeViewCell())
        {
            // Set here so the starting value matches the DefaultValue(true) attribute.
            this.ShowDataTypeForEntries = true;
        }

        public override DataGridViewCell CellTemplate
        {
            get
            {
                return base.CellTemplate;
            }
            // A non-null template that fails the type check is rejected with InvalidCastException;
            // null is passed through to the base class.
            set
            {
                // Ensure that the cell used for the template is a DataGridViewTreeViewCell.
                if (value != null &&
                    !value.GetType().IsAssignableFrom(typeof(DataGridViewTreeViewCell)))
                {
                    throw new InvalidCastException("Must be a DataGridViewTreeViewCell");
                }
                base.CellTemplate = value;
            }
        }
    }
}
