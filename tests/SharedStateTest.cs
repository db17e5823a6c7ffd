using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using BelneLia.Ethylene.Common;

namespace BelneLia.Ethylene.Config.Tests
{
    /// <summary>
    /// Base of the tests that change the program's shared lists: on dispose it unbinds and closes the windows the
    /// test hosted, then puts the feedstock type and furnace type lists and the lumping back as it
    /// found them. Under Mono a disposed grid or binding source stays subscribed to the shared list it was bound
    /// to and would take later tests' list changes, so windows are unbound before they are disposed.
    /// </summary>
    public abstract class SharedStateTest : IDisposable
    {
        private readonly FeedstockType[] _feedstockTypes = ECSupport.FeedstockTypeList.ToArray();
        private readonly FurnaceType[] _furnaceTypes = ECSupport.FurnaceTypeList.ToArray();
        private readonly string _lumping = LumpingXml();
        private readonly List<Form> _forms = new List<Form>();

        /// <summary>
        /// Closes the form (unbound) when the test ends.
        /// </summary>
        protected T Track<T>(T form) where T : Form
        {
            _forms.Add(form);
            return form;
        }

        /// <summary>
        /// Unbinds every grid, list control and binding source of the form, then disposes it.
        /// </summary>
        public static void Close(Form form)
        {
            if (!form.IsDisposed)
                Unbind(form);
            form.Dispose();
        }

        private static void Unbind(Control control)
        {
            foreach (Control child in control.Controls)
                Unbind(child);
            DataGridView grid = control as DataGridView;
            if (grid != null)
                grid.DataSource = null;
            ListControl list = control as ListControl;
            if (list != null && list.DataSource != null)
                list.DataSource = null;
            foreach (FieldInfo field in control.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public))
            {
                BindingSource source = field.GetValue(control) as BindingSource;
                if (source != null)
                    source.DataSource = null;
            }
        }

        private static string LumpingXml()
        {
            StringBuilder text = new StringBuilder();
            using (XmlWriter writer = XmlWriter.Create(text))
                ComponentList.WriteLumpingToXml(writer);
            return text.ToString();
        }

        private static void Restore<T>(BindingList<T> list, T[] items)
        {
            if (list.SequenceEqual(items))
                return;
            list.Clear();
            foreach (T item in items)
                list.Add(item);
        }

        /// <summary>
        /// Closes the tracked forms and puts the shared lists and the lumping back.
        /// </summary>
        public virtual void Dispose()
        {
            foreach (Form form in _forms)
                Close(form);
            Restore(ECSupport.FeedstockTypeList, _feedstockTypes);
            Restore(ECSupport.FurnaceTypeList, _furnaceTypes);
            if (LumpingXml() != _lumping)
            {
                using (XmlReader reader = XmlReader.Create(new StringReader(_lumping)))
                    ComponentList.ReadLumpingFromXml(reader);
            }
        }
    }
}
