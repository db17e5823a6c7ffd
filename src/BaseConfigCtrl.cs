using System.ComponentModel;
using System.Windows.Forms;

using BelneLia.Ethylene.Database;

namespace BelneLia.Ethylene.Config
{
    /// <summary>
    /// Base of the configuration controls: gives the buttons a control offers to its host and hands on the database
    /// </summary>
    public class BaseConfigCtrl : UserControl
    {
        private OrionDatabase _database;

        /// <summary>
        /// The functions (buttons, menu items) that the control asks its host to place; null when it has none
        /// </summary>
        public virtual Component[] ExternalFunctions
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// The database the control was last given
        /// </summary>
        protected OrionDatabase Database
        {
            get
            {
                return _database;
            }
        }

        /// <summary>
        /// Sets the database; derived controls check it and adjust themselves
        /// </summary>
        public virtual void InitDatabase(OrionDatabase db)
        {
            _database = db;
        }
    }
}
