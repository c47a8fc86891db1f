// Stand-in for the third-party UI control library's forms and editors, which can't be had here:
// each control is a plain Windows Forms control, with only the members the dialogs use.
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.LookAndFeel
{
    public class UserLookAndFeel
    {
        public static readonly UserLookAndFeel Default = new UserLookAndFeel();
    }
}

namespace DevExpress.Utils
{
    public class AppearanceOptions
    {
        public bool UseBackColor { get; set; }
    }

    public class AppearanceObject
    {
        /// <summary>
        /// Setting BackColor here neither sets UseBackColor nor colours any control, unlike the
        /// library, where setting BackColor also turns UseBackColor on.
        /// </summary>
        public Color BackColor { get; set; }
        public AppearanceOptions Options { get; } = new AppearanceOptions();
    }
}

namespace DevExpress.XtraEditors.Controls
{
    public enum ButtonPredefines { Combo }
    public enum TextEditStyles { Standard, DisableTextEditor }
    public enum BorderStyles { Default, NoBorder }

    public class EditorButton
    {
        public EditorButton(ButtonPredefines kind)
        {
            Kind = kind;
        }

        public ButtonPredefines Kind { get; set; }
    }

    public class RadioGroupItem
    {
        public RadioGroupItem(object value, string description)
        {
            Value = value;
            Description = description;
        }

        public object Value { get; set; }
        public string Description { get; set; }
    }
}

namespace DevExpress.XtraEditors.Repository
{
    /// <summary>
    /// An editor's settings; BeginInit and EndInit bracket the designer's assignments.
    /// </summary>
    public class RepositoryItem : ISupportInitialize
    {
        public virtual void BeginInit()
        {
        }

        public virtual void EndInit()
        {
        }
    }

    public class RepositoryItemCheckEdit : RepositoryItem
    {
        private readonly CheckBox m_Owner;

        internal RepositoryItemCheckEdit(CheckBox owner)
        {
            m_Owner = owner;
        }

        public string Caption
        {
            get { return m_Owner.Text; }
            set { m_Owner.Text = value; }
        }
    }

    public class ComboBoxItemCollection
    {
        private readonly ComboBox m_Owner;

        internal ComboBoxItemCollection(ComboBox owner)
        {
            m_Owner = owner;
        }

        public void Add(object item)
        {
            m_Owner.Items.Add(item);
        }

        public void AddRange(ICollection items)
        {
            foreach (object item in items)
            {
                m_Owner.Items.Add(item);
            }
        }

        public void Clear()
        {
            m_Owner.Items.Clear();
        }
    }

    public class RepositoryItemComboBox : RepositoryItem
    {
        private readonly ComboBox m_Owner;

        internal RepositoryItemComboBox(ComboBox owner)
        {
            m_Owner = owner;
            Items = new ComboBoxItemCollection(owner);
        }

        /// <summary>
        /// Buttons is a plain list that no control reads, so adding a Combo button changes nothing
        /// here, unlike the library, where it shows a drop-down button.
        /// </summary>
        public List<EditorButton> Buttons { get; } = new List<EditorButton>();
        public ComboBoxItemCollection Items { get; private set; }

        public int DropDownRows
        {
            get { return m_Owner.MaxDropDownItems; }
            set { m_Owner.MaxDropDownItems = value; }
        }

        /// <summary>
        /// DisableTextEditor makes the box a drop-down list: only its items can be chosen.
        /// </summary>
        public TextEditStyles TextEditStyle
        {
            get { return m_Owner.DropDownStyle == ComboBoxStyle.DropDownList ? TextEditStyles.DisableTextEditor : TextEditStyles.Standard; }
            set { m_Owner.DropDownStyle = value == TextEditStyles.DisableTextEditor ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown; }
        }
    }

    public class RepositoryItemRadioGroup : RepositoryItem
    {
        private readonly XtraEditors.RadioGroup m_Owner;

        internal RepositoryItemRadioGroup(XtraEditors.RadioGroup owner)
        {
            m_Owner = owner;
        }

        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public BorderStyles BorderStyle { get; set; }
        public List<RadioGroupItem> Items { get; } = new List<RadioGroupItem>();

        /// <summary>
        /// The buttons are made only here, so items added after EndInit get no button, unlike the
        /// library's radio group, which follows changes to its Items.
        /// </summary>
        public override void EndInit()
        {
            m_Owner.CreateButtons();
        }
    }
}

namespace DevExpress.XtraEditors
{
    public class FormIconOptions
    {
        private readonly Form m_Owner;

        internal FormIconOptions(Form owner)
        {
            m_Owner = owner;
        }

        public bool ShowIcon
        {
            get { return m_Owner.ShowIcon; }
            set { m_Owner.ShowIcon = value; }
        }
    }

    public class XtraForm : Form
    {
        public XtraForm()
        {
            IconOptions = new FormIconOptions(this);
        }

        public FormIconOptions IconOptions { get; private set; }
    }

    public static class XtraMessageBox
    {
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons = MessageBoxButtons.OK)
        {
            return MessageBox.Show(text, caption, buttons);
        }
    }

    public class SimpleButton : Button
    {
    }

    public class LabelControl : Label
    {
        public LabelControl()
        {
            AutoSize = true;
        }
    }

    public class TextEdit : TextBox
    {
        /// <summary>
        /// Properties is a plain RepositoryItem here, whereas the library's TextEdit gives a
        /// RepositoryItemTextEdit.
        /// </summary>
        public RepositoryItem Properties { get; } = new RepositoryItem();
    }

    public class CheckEdit : CheckBox
    {
        public CheckEdit()
        {
            Properties = new RepositoryItemCheckEdit(this);
        }

        public RepositoryItemCheckEdit Properties { get; private set; }
    }

    public class GroupControl : GroupBox, ISupportInitialize
    {
        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    public class ComboBoxEdit : ComboBox
    {
        public ComboBoxEdit()
        {
            Properties = new RepositoryItemComboBox(this);
        }

        public RepositoryItemComboBox Properties { get; private set; }
    }

    /// <summary>
    /// One radio button a row for the items, made once the designer has filled them.
    /// </summary>
    public class RadioGroup : Panel
    {
        public RadioGroup()
        {
            Properties = new RepositoryItemRadioGroup(this);
        }

        public RepositoryItemRadioGroup Properties { get; private set; }

        public int SelectedIndex
        {
            get
            {
                for (int i = 0; i < Controls.Count; i++)
                {
                    if (((RadioButton)Controls[i]).Checked)
                    {
                        return i;
                    }
                }
                return -1;
            }
            set
            {
                for (int i = 0; i < Controls.Count; i++)
                {
                    ((RadioButton)Controls[i]).Checked = (i == value);
                }
            }
        }

        internal void CreateButtons()
        {
            Controls.Clear();
            int count = Properties.Items.Count;
            for (int i = 0; i < count; i++)
            {
                RadioButton button = new RadioButton();
                button.Text = Properties.Items[i].Description;
                button.AutoSize = true;
                button.Location = new Point(4, i * Height / count);
                Controls.Add(button);
            }
        }
    }
}
