/*
 * Makes a deep copy of an object graph by binary-serializing it into an in-memory stream and
 * reading a new instance back.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace Utilities
{
    class Cloner
    {

        public static Object DeepClone(Object obj)
        {

            BinaryFormatter bnfr = new BinaryFormatter();
            MemoryStream ms = new MemoryStream();

   
                bnfr.Serialize(ms, obj);

                // Rewinds the stream so deserialization starts at the first serialized byte.
                ms.Position = 0;
                return bnfr.Deserialize(ms);
 

        }
    }
}
