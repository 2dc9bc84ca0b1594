using System;

namespace JRunner.Tool
{
    /// <summary>
    /// Value type of the Properties contained in the PropertyBag.
    /// </summary>
    public enum PropertyType
    {
        /// <summary>
        /// Customized data.
        /// </summary>
        Object,

        /// <summary>
        /// A collection type of any data.
        /// </summary>
        PropertyBag,

        /// <summary>
        /// 32 bit integer.
        /// </summary>
        Integer,

        /// <summary>
        /// String.
        /// </summary>
        String,

        /// <summary>
        /// Pointer or a handle.
        /// </summary>
        IntPtr,

        /// <summary>
        /// Boolean.
        /// </summary>
        Boolean
    }
}
