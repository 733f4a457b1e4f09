/*
 * Wraps another WCF message. Headers, properties and version are the wrapped message's own
 * objects, so changes made through the wrapper reach it. The body is written from the wrapped
 * message at write time, not copied when wrapping.
 */
using System.ServiceModel.Channels;
using System.Xml;

namespace ScanToSimsServer
{
    /// <summary>
    /// A message that carries another message unchanged: its headers, properties, version and body.
    /// </summary>
    public class CustomMessage : Message
    {
        private readonly Message message;

        public CustomMessage(Message message)
        {
            this.message = message;
        }

        public override MessageHeaders Headers
        {
            get { return message.Headers; }
        }

        public override MessageProperties Properties
        {
            get { return message.Properties; }
        }

        public override MessageVersion Version
        {
            get { return message.Version; }
        }

        protected override void OnWriteBodyContents(XmlDictionaryWriter writer)
        {
            message.WriteBodyContents(writer);
        }
    }
}
