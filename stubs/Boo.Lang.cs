// Replacement of the Boo runtime members that the scripts compiled from UnityScript call
// (Boo.Lang is not served on NuGet): the DuckTyped marker, and setting a member by its name.
using System;
using System.Reflection;

namespace Boo.Lang
{
    [AttributeUsage(AttributeTargets.All)]
    public class DuckTypedAttribute : Attribute
    {
    }
}

namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        // Sets the public field or property called name on the target's own type.
        public static void SetProperty(object target, string name, object value)
        {
            Type type = target.GetType();
            FieldInfo field = type.GetField(name);
            if (field != null)
            {
                field.SetValue(target, value);
                return;
            }
            PropertyInfo property = type.GetProperty(name);
            if (property == null)
            {
                throw new MissingMemberException(type.FullName, name);
            }
            property.SetValue(target, value);
        }
    }
}
