using System;
using System.Xml;
using Talrevan.Client.Core.Services;

namespace Talrevan.Client.Core.AddIns.Conditions
{
    public enum ConditionFailedAction
    {
        Nothing,
        Exclude,
        Disable
    }

    /// <summary>
    /// &lt;Condition property="name" equals="value" action="Disable|Exclude"&gt; around codons: they hold
    /// while the property service's value of the property equals the given value.
    /// </summary>
    public class Condition
    {
        private readonly string property;
        private readonly string equals;
        private readonly ConditionFailedAction action;

        public Condition(XmlElement element)
        {
            property = element.GetAttribute("property");
            equals = element.GetAttribute("equals");
            // A missing action attribute means Exclude. The value is matched case-insensitively,
            // and a name that is not a ConditionFailedAction member makes Enum.Parse throw here,
            // while the add-in XML is read.
            action = element.HasAttribute("action")
                ? (ConditionFailedAction)Enum.Parse(typeof(ConditionFailedAction), element.GetAttribute("action"), true)
                : ConditionFailedAction.Exclude;
        }

        public ConditionFailedAction Action
        {
            get { return action; }
        }

        public bool IsValid(object owner)
        {
            // With no PropertyService registered, the value is null and is compared as
            // Convert.ToString(null).
            PropertyService properties = (PropertyService)ServiceManager.Services.GetService(typeof(PropertyService));
            object value = properties == null ? null : properties.GetProperty(property, (object)null);
            // The values are compared as text, ignoring case, so a stored true matches
            // equals="True".
            return String.Equals(Convert.ToString(value), equals, StringComparison.OrdinalIgnoreCase);
        }
    }
}
