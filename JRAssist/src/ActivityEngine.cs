using System;
using System.Collections.Specialized;
using System.Reflection;
using System.Xml;

using JRunner.Activity;
using JRunner.Tool;

namespace JRAssist
{
    /// <summary>
    /// Runs JRunner activities for the data the assistant collected.
    /// </summary>
    internal static class ActivityEngine
    {
        /// <summary>
        /// The Java title and class of the window with the data's handle; throws on failure.
        /// </summary>
        internal static ActivityData ExecuteGetWindowInfo(ActivityData data)
        {
            PropertyBag pb = Check(Run(new GetWindowInfo(), data));
            ActivityData result = new ActivityData();
            result.WindowTitle = pb.GetStringValue(GetWindowInfo.OutputKeys.WindowTitle);
            result.WindowClass = pb.GetStringValue(GetWindowInfo.OutputKeys.WindowClass);
            return result;
        }

        /// <summary>
        /// The xpath of the component at the data's window point, or an empty string on failure:
        /// it runs on a worker thread, where an exception would end the program.
        /// </summary>
        internal static String ExecuteGetComponentXpath(ActivityData data)
        {
            try
            {
                return Check(Run(new GetComponentXpath(), data)).GetStringValue(GetComponentXpath.OutputKeys.ComponentXpath);
            }
            catch (Exception)
            {
                return String.Empty;
            }
        }

        /// <summary>
        /// Frames the component of the data's xpath on screen; throws on failure.
        /// </summary>
        internal static void ExecuteHighlight(ActivityData data)
        {
            Check(Run(new Highlight(), data));
        }

        /// <summary>
        /// The component tree of the data's window as XML; throws on failure.
        /// </summary>
        internal static XmlDocument ExecuteGetXml(ActivityData data)
        {
            XmlDocument document = new XmlDocument();
            document.LoadXml(Check(Run(new GetXml(), data)).GetStringValue(GetXml.OutputKeys.Xml));
            return document;
        }

        /// <summary>
        /// Runs the activity that data.Name names. A name that is no activity (Capture) answers
        /// success false with a message, as do parameters that fail the activity's check.
        /// </summary>
        internal static PropertyBag Execute(ActivityData data)
        {
            Type type = typeof(ActivityBase).Assembly.GetType("JRunner.Activity." + data.Name);
            if (type == null || !typeof(ActivityBase).IsAssignableFrom(type))
            {
                return new PropertyBag("success", false, "message", "No activity: " + data.Name);
            }
            return Run((ActivityBase)Activator.CreateInstance(type), data);
        }

        /// <summary>
        /// Sets each ActivityParameters member that has the name of a set ActivityData property
        /// (ProcessID, WindowTitle, Index, X, ...), checks the parameters and runs the activity.
        /// </summary>
        private static PropertyBag Run(ActivityBase activity, ActivityData data)
        {
            Object bag = activity.GetType().GetProperty("ActivityParameters").GetValue(activity, null);
            foreach (PropertyInfo info in typeof(ActivityData).GetProperties(BindingFlags.Instance | BindingFlags.NonPublic))
            {
                PropertyInfo target = bag.GetType().GetProperty(info.Name);
                Object value = info.GetValue(data, null);
                if (target != null && value != null)
                {
                    Object parameter = target.GetValue(bag, null);
                    parameter.GetType().GetMethod("Set").Invoke(parameter, new Object[] { value });
                }
            }

            StringCollection messages = new StringCollection();
            if (!activity.CheckParameters(messages))
            {
                String[] lines = new String[messages.Count];
                messages.CopyTo(lines, 0);
                return new PropertyBag("success", false, "message", String.Join("; ", lines));
            }
            return activity.Execute();
        }

        private static PropertyBag Check(PropertyBag pb)
        {
            if (!pb.GetBoolValue("success"))
            {
                throw new InvalidOperationException("Activity failed: " + pb.Data);
            }
            return pb;
        }
    }
}
