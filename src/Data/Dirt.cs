using System;
using System.ComponentModel;

namespace ZenvaTia.Data
{
    /// <summary>
    /// Change tracking shared by the controller and its sequence.
    /// </summary>
    [Serializable]
    public class Dirt
    {
        protected bool _isDirty;

        string _lastProperty = string.Empty;

        /// <summary>
        /// The name given to the last SetDirty(prop) call.
        /// </summary>
        [Browsable(false)]
        public string LastProperty
        {
            get { return _lastProperty; }
        }

        public virtual void SetDirty()
        {
            _isDirty = true;
        }

        public virtual void SetDirty(string prop)
        {
            _lastProperty = prop;
            SetDirty();
        }

        public virtual void SetClean()
        {
            _isDirty = false;
        }

        public bool IsDirty()
        {
            return _isDirty;
        }
    }
}
