/*
 * Converts MyColors to JSON text and back.
 */
namespace SnagitCommonDotNet.Utilities
{
    public interface IMyColorsSerialization
    {
        string Serialize(MyColors myColors);

        MyColors Deserialize(string json);
    }
}
