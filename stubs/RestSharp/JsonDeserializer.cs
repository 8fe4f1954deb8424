// Stand-in for RestSharp.Deserializers.JsonDeserializer, which RestSharp 106.15.0 no longer has:
// it hands the work on to that release's own JSON deserializer.
namespace RestSharp.Deserializers
{
    public class JsonDeserializer
    {
        readonly RestSharp.Serialization.Json.JsonSerializer inner = new RestSharp.Serialization.Json.JsonSerializer();

        public T Deserialize<T>(IRestResponse response) { return inner.Deserialize<T>(response); }
    }
}
