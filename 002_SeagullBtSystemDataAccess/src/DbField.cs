using System;
using Seagull.BtSystem.Support;

namespace Seagull.BtSystem.DataAccess
{
    public class DbField<T> : IDbField
    {
        #region IDbFld overrides
        public string ColumnName
        {
            get
            {
                return m_name;
            }
        }
        #endregion
        #region Member vars to keep information
        private const int DB_KEY = 1;
        private const int DB_SELECTED = 3;

        private T m_value;
        private BitFlags m_flags = new BitFlags();
        private bool m_bUnicode;
        private bool m_bString;
        private string m_name = string.Empty;
        #endregion

        #region fetch or change value for this field
        /// <summary>
        /// Data for this field
        /// </summary>
        public T Val
        {
            get
            {
                return m_value;
            }
            set
            {
                #region Selected is on for all fields except keys
                // if not a key, remember we set the value
                if (!Key)
                    Selected = true;
                #endregion

                #region check if values are complicated, then compare them one by one
                // if our data type implements this interface, chances are it is a class 
                // so do a deep checking to see if the value has really changed
                if (m_value is IEquatable<T>)
                {
                    if (((IEquatable<T>)m_value).Equals(value))
                        return;
                }
                else
                {
                    // other byte arrays can not be done with Equals interface
                    if (m_value is byte[])
                    {
                        var vv = (byte[])(object)m_value;
                        var cc = (object)value as byte[];

                        var bSame = true;
                        if (vv != null && cc != null && vv.Length == cc.Length)
                        {
                            for(var ix=0;ix<vv.Length;ix++)
                                if (vv[ix]!=cc[ix])
                                {
                                    bSame = false;
                                    break;
                                }
                            if (bSame)
                                return;
                        }
                    }
                }
                #endregion

                m_value = value;
            }
        }

        public bool Key
        {
            get
            {
                return m_flags.Test(DB_KEY);
            }
            set
            {
                m_flags.Toggle(DB_KEY, value);
            }
        }
        /// <summary>
        /// Whether this field takes part in the statement;
        /// set automatically when a value is assigned to a non-key field
        /// </summary>
        public bool Selected
        {
            get
            {
                return m_flags.Test(DB_SELECTED);
            }
            set
            {
                m_flags.Toggle(DB_SELECTED, value);
            }
        }
        /// <summary>
        /// strange that server does not provide us this information
        /// but I guess converting code page takes time and server may choose
        /// to do something else then
        /// </summary>
        public bool IsUnicode
        {
            get
            {
                return m_bUnicode;
            }
        }
        public bool IsString
        {
            get
            {
                return m_bString;
            }
        }
        /// <summary>
        /// Value converter really needs this, so it knows when not to convert a null
        /// </summary>
        public bool IsNull
        {
            get
            {
                return m_value == null;		// server values
            }
        }

        #endregion

        #region ctor's

        public DbField()
        {
            m_value = default(T);
            SetTypeFlags();
        }

        public DbField(T val)
        {
            m_value = val;
            SetTypeFlags();
        }

        /// <summary>
        /// Derived classes are not supposed to call this one, because it 
        /// permits creating anonymous fields, but it is very useful for
        /// creating result sets
        /// </summary>
        public DbField(string colName) : this()
        {
            m_name = colName;
        }
        public DbField(int f) : this()
        {
            if (f == 0)
                m_flags.Clear();
            else
                m_flags.Toggle(f, true);
        }

        public DbField(string colName, T val) : this(val)
        {
            m_name = colName;
        }
        public DbField(string colName, T val, int f) : this(colName, val)
        {
            if (f == 0)
                m_flags.Clear();
            else
                m_flags.Toggle(f, true);
        }
        public DbField(string colName, int f) : this(colName)
        {
            if (f == 0)
                m_flags.Clear();
            else
                m_flags.Toggle(f, true);
        }
        public DbField(T val, int f) : this(val)
        {
            if (f == 0)
                m_flags.Clear();
            else
                m_flags.Toggle(f, true);
        }

        public override string ToString()
        {
            if (null == m_value)
                return null;
            else
                return m_value.ToString();
        }
        #endregion

        #region Methods from IDBFld
        public bool Test(int f)
        {
            return m_flags.Test(f);
        }
        public void Toggle(int f, bool bOnOff)
        {
            m_flags.Toggle(f, bOnOff);
        }
        public void SetValue(object newValue)
        {
            this.Val = (T)newValue;
        }
        #endregion

        #region Implementation
        void SetTypeFlags()
        {
            Type tt = typeof(T);
            m_bUnicode = 	tt == typeof(string);
            m_bString = tt == typeof(string) ||
                tt == typeof(DateTime) || tt == typeof(Guid);
        }
        #endregion
    }
}
