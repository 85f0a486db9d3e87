/*
 * Design-time editor that lets a string property be chosen with a file dialog. GetEditStyle offers
 * a modal button only for writable properties of a real instance. EditValue reads two marker
 * attributes from the property: SaveFileAttribute switches to a save dialog, and
 * FileDialogFilterAttribute supplies the filter. The chosen path is returned on OK, and the old
 * value otherwise.
 */
using System;
using System.Drawing.Design;
using System.ComponentModel;
using System.Windows.Forms;

namespace Belnevan.UtilityLibrary
{
    /// <summary>
    /// 文件名编辑器
    /// </summary>
    public class UIFilenameEditor : System.Drawing.Design.UITypeEditor
    {
        public enum FileDialogType
        {
            LoadFileDialog,
            SaveFileDialog
        }
        [AttributeUsage(AttributeTargets.Property)]
        public class FileDialogFilterAttribute : System.Attribute
        {
            /// <summary>
            /// The filter uses FileDialog.Filter syntax, as in "Excel文件(.xls)|*.xls".
            /// </summary>
            private string _filter;
            public string Filter
            {
                get { return _filter; }
            }
            public FileDialogFilterAttribute(string filter)
            {
                _filter = filter;
            }
        }
        /// <summary>
        /// Carries no data. Its presence on the property alone selects the save dialog.
        /// </summary>
        [AttributeUsage(AttributeTargets.Property)]
        public class SaveFileAttribute : System.Attribute
        {
            public SaveFileAttribute()
            {
            }
        }
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            if (context != null && context.Instance != null)
            {
                // Read-only properties fall through to None, so the property grid shows no button
                // for them.
                if (!context.PropertyDescriptor.IsReadOnly)
                {
                     return UITypeEditorEditStyle.Modal;
                }
            }
            return UITypeEditorEditStyle.None;
        }

        [RefreshProperties(RefreshProperties.All)]
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // Without a context, provider or instance, the base editor handles the call and
            // returns the value unchanged.
            if (context == null || provider == null || context.Instance == null)
            {
                return base.EditValue(context, provider, value);
            }
            FileDialog edit;
            if (context.PropertyDescriptor.Attributes[typeof(SaveFileAttribute)] == null)
            {
                edit = new OpenFileDialog();
            }
            else
            {
                edit = new SaveFileDialog();
            }
            // A property shown as "Data File" gives the title "Select Data File".
            edit.Title = "Select " + context.PropertyDescriptor.DisplayName;
            // The cast accepts a string or null. A value of any other type throws
            // InvalidCastException here.
            edit.FileName = (string)value;

            FileDialogFilterAttribute filterattr = (FileDialogFilterAttribute)
                context.PropertyDescriptor.Attributes[typeof(FileDialogFilterAttribute)];
            if (filterattr != null)
            {
                edit.Filter = filterattr.Filter;
            }
            if (edit.ShowDialog() == DialogResult.OK)
            {
                // Cancel leaves value as it came in, so the property keeps its old path.
                value = edit.FileName;
            }
            // The dialog is disposed after either answer, before the value is returned.
            edit.Dispose();
            return value;
        }
    }
}
