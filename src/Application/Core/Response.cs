using System.Collections.Generic;
using Flunt.Notifications;

namespace JallaVan.Application.Core
{
    /// <summary>
    /// What a handler answers: the Value that goes to the client, or messages that the controllers
    /// answer with 400.
    /// </summary>
    public class Response
    {
        private readonly List<Notification> _messages = new List<Notification>();

        public Response()
        {
        }

        public Response(object value)
        {
            Value = value;
        }

        public object Value { get; }

        public IReadOnlyCollection<Notification> Messages => _messages;

        public bool HasMessages => _messages.Count > 0;

        public void AddMessage(string key, string message)
        {
            _messages.Add(new Notification(key, message));
        }
    }
}
