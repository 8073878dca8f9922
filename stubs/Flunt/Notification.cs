// Stand-in for the Flunt package's Notification (Flunt is not served by the package registry
// here): a message about one key, with only the members this project uses.
namespace Flunt.Notifications
{
    public class Notification
    {
        public Notification(string key, string message)
        {
            Key = key;
            Message = message;
        }

        public string Key { get; }

        public string Message { get; }
    }
}
