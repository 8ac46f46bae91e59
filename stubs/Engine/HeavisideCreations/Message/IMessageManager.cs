// Stand-in for the HeavisideCreations studio framework, which can't be had here: the message table.
namespace HeavisideCreations.Message
{
    public interface IMessageManager
    {
        /// <summary>
        /// The text of the message with this id.
        /// </summary>
        string Get(string messageId);
    }
}
