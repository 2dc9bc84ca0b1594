using JRunner.Tool;

namespace JRunner.Activity
{
    /// <summary>
    /// The interface of a executable activity.
    /// </summary>
    public interface IActivity
    {
        /// <summary>
        /// Executes this activity.
        /// </summary>
        /// <returns>The collection of return value from applications.</returns>
        PropertyBag Execute();

        /// <summary>
        /// Verifies the validity of a set of parameters.
        /// </summary>
        bool CheckParameters(System.Collections.Specialized.StringCollection messages);
    }
}
