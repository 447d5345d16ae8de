/*
 * Wraps a single piece of server-supplied text read from the "text" key.
 */
using GameSparks.Core;

namespace EvneTec.ForgingFighters.Model
{
    public class ServerTextModel : BaseModel
    {
        public string Text;

        public static ServerTextModel FromData(GSData data)
        {
            return new ServerTextModel
            {
                Text = data.GetString("text"),
            };
        }
    }
}
