/*
 * Makes deep copies by serializing an object graph to memory with BinaryFormatter and reading it
 * back, so the source type and everything it references must be marked serializable.
 */
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows;
using System.Xml.Serialization;

namespace CYBETO.FormDesigner.Common.Utils
{
    /// <summary>
    /// Copy関連のUtilsクラス
    /// </summary>
    public static class CopyUtils
    {
        /// <summary>
        /// ディープコピーを取得する
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="source">コピー対象</param>
        /// <param name="context">コピーへ渡す値(OnDeserializedで受け取る)</param>
        /// <returns>コピーしたオブジェクト</returns>
        public static T DeepCopy<T>(T source, object context = null) where T : class
        {
            if (source == null)
            {
                return null;
            }

            T resultObject = null;

            object result = null;
            using (MemoryStream resultStream = new MemoryStream())
            {
                try
                {
                    BinaryFormatter serializeBinaryFormatter = new BinaryFormatter();
                    // Any failure inside the round trip is swallowed and ends as a null result, so
                    // callers can't tell a failed copy from a null source.
                    serializeBinaryFormatter.Serialize(resultStream, source);

                    // Rewinds the stream, because without this Deserialize would start reading at
                    // the end and fail.
                    resultStream.Position = 0;

                    // The caller's context object travels in the StreamingContext, where
                    // OnDeserialized callbacks on the copied objects can read it.
                    BinaryFormatter deserializeBinaryFormatter = new BinaryFormatter(null, new StreamingContext(StreamingContextStates.All, context));
                    result = deserializeBinaryFormatter.Deserialize(resultStream);
                }
                catch
                {
                    // 発生しないが、もしコピー元がSerializeできな型の場合、nullを返す
                    result = null;
                }
            }

            if (result is T)
            {
                resultObject = (T)result;
            }
            else
            {
                // 型不一致ときnullを返す
                return null;
            }

            return resultObject;
        }
    }
}
