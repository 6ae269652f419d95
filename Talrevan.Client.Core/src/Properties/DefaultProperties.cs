using System;
using System.Collections;

namespace Talrevan.Client.Core.Properties
{
    /// <summary>
    /// Named values. A value read back from text is converted to the type of the default it is asked
    /// with; a missing one is stored with that default.
    /// </summary>
    public class DefaultProperties
    {
        private readonly Hashtable properties = new Hashtable();

        public ICollection Keys
        {
            get { return properties.Keys; }
        }

        public object GetProperty(string key, object defaultValue)
        {
            if (!properties.ContainsKey(key))
            {
                if (defaultValue != null)
                    properties[key] = defaultValue;
                return defaultValue;
            }
            object value = properties[key];
            if (defaultValue == null || value == null || defaultValue.GetType().IsInstanceOfType(value))
                return value;
            if (defaultValue is Enum)
                value = Enum.Parse(defaultValue.GetType(), value.ToString(), true);
            else
                value = Convert.ChangeType(value, defaultValue.GetType());
            properties[key] = value;
            return value;
        }

        public int GetProperty(string key, int defaultValue)
        {
            return (int)GetProperty(key, (object)defaultValue);
        }

        public bool GetProperty(string key, bool defaultValue)
        {
            return (bool)GetProperty(key, (object)defaultValue);
        }

        public void SetProperty(string key, object value)
        {
            properties[key] = value;
        }
    }
}
