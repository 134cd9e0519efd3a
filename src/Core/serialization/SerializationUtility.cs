using System.Reflection;
using System.Runtime.Serialization;
using log4net;

namespace RalriLio.Office.WordAddin.Core.serialization
{
    /// <summary>
    /// Represents the Serialization utilities.
    /// </summary>
    internal class SerializationUtility
    {
        /// <summary>
        /// Logger 
        /// </summary>
        private static readonly log4net.ILog logger = log4net.LogManager.GetLogger(typeof(SerializationUtility));

        /// <summary>
        /// This function returns the version of when a member was added.
        /// </summary>
        /// <typeparam name="T">The container.</typeparam>
        /// <param name="member">the member name</param>
        /// <returns>version</returns>
        public static int OptionalFieldVersion<T>(string member)
        {
            // Takes the first matching member and its first OptionalField attribute; both must
            // exist.
            MemberInfo[] info = typeof(T).GetMember(member, (BindingFlags.DeclaredOnly | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public));
            var attr = info[0].GetCustomAttributes(typeof(OptionalFieldAttribute), false)[0] as OptionalFieldAttribute;
            return attr.VersionAdded;
        }

        public static System.Version GetVersion( SerializationInfo info)
        {
            string asm = info.AssemblyName;
            char[] split = new char[] { ',', '=' };
            return new System.Version(asm.Split(split)[2]);
        }

        public static bool isMemberOf()
        {
            return true;
        }
    }
}
