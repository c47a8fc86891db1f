// Stand-in for the third-party UI control library's tree list, which can't be had here: a flat
// list of rows on a plain Windows Forms ListView, with only the members the setup dialog uses.
using System;
using System.ComponentModel;
using System.Windows.Forms;

using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList.Columns
{
    public class TreeListOptionsColumn
    {
        public bool AllowEdit { get; set; }
        public bool AllowMove { get; set; }
        public bool ReadOnly { get; set; }
    }

    public class TreeListColumn : ColumnHeader
    {
        public string Caption
        {
            get { return Text; }
            set { Text = value; }
        }

        public string FieldName { get; set; }
        public int MinWidth { get; set; }
        /// <summary>
        /// Visible and VisibleIndex are only stored, and the column is shown whatever they hold,
        /// unlike the library, where a column with Visible false is hidden.
        /// </summary>
        public bool Visible { get; set; }
        public int VisibleIndex { get; set; }
        public TreeListOptionsColumn OptionsColumn { get; } = new TreeListOptionsColumn();
    }
}

namespace DevExpress.XtraTreeList.Nodes
{
    /// <summary>
    /// A row; its value in a column is the text shown there.
    /// </summary>
    public class TreeListNode : ListViewItem
    {
        internal TreeListNode(object[] values)
            : base(Array.ConvertAll(values, value => Convert.ToString(value)))
        {
        }

        public object this[TreeListColumn column]
        {
            get { return GetValue(column); }
            set { SetValue(column, value); }
        }

        /// <summary>
        /// This gives back the shown text, not the value passed to AppendNode or SetValue, unlike
        /// the library, which keeps the object itself, so a number comes back as a string.
        /// </summary>
        public object GetValue(TreeListColumn column)
        {
            return SubItems[column.Index].Text;
        }

        public void SetValue(TreeListColumn column, object value)
        {
            SubItems[column.Index].Text = Convert.ToString(value);
        }
    }

    public class TreeListNodes
    {
        private readonly TreeList m_Owner;

        internal TreeListNodes(TreeList owner)
        {
            m_Owner = owner;
        }

        public int Count { get { return m_Owner.Items.Count; } }

        public TreeListNode this[int index] { get { return (TreeListNode)m_Owner.Items[index]; } }

        public void Clear()
        {
            m_Owner.Items.Clear();
            m_Owner.FocusedNode = null;
        }

        public void Remove(TreeListNode node)
        {
            m_Owner.Items.Remove(node);
            if (m_Owner.FocusedNode == node)
            {
                m_Owner.FocusedNode = null;
            }
        }
    }
}

namespace DevExpress.XtraTreeList
{
    public enum DrawFocusRectStyle { None, RowFocus }

    public class TreeListOptionsFind
    {
        public bool AllowIncrementalSearch { get; set; }
    }

    public class TreeListOptionsMenu
    {
        public bool EnableColumnMenu { get; set; }
    }

    public class TreeListOptionsView
    {
        public DrawFocusRectStyle FocusRectStyle { get; set; }
        public bool ShowIndicator { get; set; }
        public bool ShowRoot { get; set; }
    }

    public class FocusedNodeChangedEventArgs : EventArgs
    {
        public FocusedNodeChangedEventArgs(TreeListNode oldNode, TreeListNode node)
        {
            OldNode = oldNode;
            Node = node;
        }

        public TreeListNode OldNode { get; private set; }
        public TreeListNode Node { get; private set; }
    }

    public delegate void FocusedNodeChangedEventHandler(object sender, FocusedNodeChangedEventArgs e);

    public class TreeList : ListView, ISupportInitialize
    {
        private TreeListNode m_FocusedNode;

        public TreeList()
        {
            View = View.Details;
            FullRowSelect = true;
            MultiSelect = false;
            HideSelection = false;
            Nodes = new TreeListNodes(this);
        }

        public event FocusedNodeChangedEventHandler FocusedNodeChanged;

        public TreeListNodes Nodes { get; private set; }
        public TreeListOptionsFind OptionsFind { get; } = new TreeListOptionsFind();
        public TreeListOptionsMenu OptionsMenu { get; } = new TreeListOptionsMenu();
        public TreeListOptionsView OptionsView { get; } = new TreeListOptionsView();

        /// <summary>
        /// The selected row; setting it selects that row, and each change raises FocusedNodeChanged.
        /// </summary>
        public TreeListNode FocusedNode
        {
            get { return m_FocusedNode; }
            set
            {
                TreeListNode oldNode = m_FocusedNode;
                if (oldNode == value)
                {
                    return;
                }
                m_FocusedNode = value;
                if (null == value)
                {
                    SelectedItems.Clear();
                }
                else
                {
                    value.Selected = true;
                    value.Focused = true;
                }
                if (null != FocusedNodeChanged)
                {
                    FocusedNodeChanged(this, new FocusedNodeChangedEventArgs(oldNode, value));
                }
            }
        }

        /// <summary>
        /// Rows are flat: the parent is not used.
        /// </summary>
        public TreeListNode AppendNode(object nodeData, int parentNodeId)
        {
            TreeListNode node = new TreeListNode((object[])nodeData);
            Items.Add(node);
            return node;
        }

        public void BeginUnboundLoad()
        {
            BeginUpdate();
        }

        public void EndUnboundLoad()
        {
            EndUpdate();
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            FocusedNode = 0 == SelectedItems.Count ? null : (TreeListNode)SelectedItems[0];
        }
    }
}
