using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.Serialization;

namespace WelnoNix.Common
{
    public static class ObjectClone
    {
        /// <summary>
        /// Clone any object into different references.
        /// </summary>
        public static T Clone<T>(T realObject)
        {
            using (Stream objectStream = new MemoryStream())
            {
                // Use IFormatter object to serialize object, then use it to   
                // deserialize it into another object, thus deep copy be executed!   
                IFormatter formatter = new BinaryFormatter();
                formatter.Serialize(objectStream, realObject);
                // Rewinds to the start, since Deserialize reads from the current position, which
                // is the end after Serialize.
                objectStream.Seek(0, SeekOrigin.Begin);
                return (T)formatter.Deserialize(objectStream);
            }
        }
    }
}
