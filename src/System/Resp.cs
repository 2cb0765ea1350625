/*
 * Base reply whose status starts at 200. ToJson serializes the runtime type's public fields and
 * properties as indented JSON.
 */
using System.Text.Json;

namespace Server.System
{
    public abstract class Resp
    {
        public int status = (int)Error.success;
        public virtual string ToJson()
        {
            JsonSerializerOptions options = new JsonSerializerOptions
            {
                WriteIndented = true,
                IncludeFields = true
            };
            return JsonSerializer.Serialize(this, this.GetType(), options);
        }
    }
}
