using System;
using System.Text;
using System.ServiceModel.Channels;
using System.IO;
using System.ServiceModel.Dispatcher;
using System.ServiceModel;
using System.ServiceModel.Configuration;

namespace ScanToSimsServer
{
    /// <summary>
    /// Composite encoder that delegates every operation to one of two inner encoders. Both are
    /// built from the same message version, encoding and pool sizes.
    /// </summary>
    public class CustomMessageEncoder : MessageEncoder
    {
        /// <summary>
        /// Used for all writes, for reads of exactly "application/soap+xml", and as the source of
        /// ContentType, MediaType and MessageVersion.
        /// </summary>
        private MessageEncoder textEncoder;
        /// <summary>
        /// Used for reads of any other content type.
        /// </summary>
        private MessageEncoder mtomEncoder;

        private TextMessageEncodingBindingElement textEncodingBindingElement;
        private MtomMessageEncodingBindingElement mtomEncodingBindingElement;

        public CustomMessageEncoder(int maxReadPoolSize, int maxWritePoolSize, MessageVersion messageVersion, Encoding encoding)
        {
            textEncodingBindingElement = new TextMessageEncodingBindingElement(messageVersion, encoding);
            mtomEncodingBindingElement = new MtomMessageEncodingBindingElement(messageVersion, encoding);

            textEncodingBindingElement.MaxReadPoolSize = maxReadPoolSize;
            mtomEncodingBindingElement.MaxReadPoolSize = maxReadPoolSize;

            textEncodingBindingElement.MaxWritePoolSize = maxWritePoolSize;
            mtomEncodingBindingElement.MaxWritePoolSize = maxWritePoolSize;

            // Only the MTOM reader gets this raised quota of 256 × 1024 × 1024, so large string
            // content is accepted only on the MTOM path. The text reader keeps its default quota.
            mtomEncodingBindingElement.ReaderQuotas.MaxStringContentLength = 268435456;

            // The encoders are taken from factories created after all settings are applied, so
            // later changes to the binding elements do not reach them.
            textEncoder = textEncodingBindingElement.CreateMessageEncoderFactory().Encoder;
            mtomEncoder = mtomEncodingBindingElement.CreateMessageEncoderFactory().Encoder;
        }

        public override string ContentType
        {
            get
            {
                return this.textEncoder.ContentType;
            }
        }

        public override string MediaType
        {
            get
            {
                return this.textEncoder.MediaType;
            }
        }

        public override MessageVersion MessageVersion
        {
            get
            {
                return this.textEncoder.MessageVersion;
            }
        }

        /// <summary>
        /// The comparison is exact and case-sensitive. For example, "application/soap+xml;
        /// charset=utf-8" does not match and is passed to the MTOM encoder. A null contentType
        /// throws before either encoder is asked.
        /// </summary>
        public override bool IsContentTypeSupported(string contentType)
        {
            if (contentType.Equals("application/soap+xml"))
            {
                return textEncoder.IsContentTypeSupported(contentType);
            }
            else
            {
                return mtomEncoder.IsContentTypeSupported(contentType);
            }
        }

        /// <summary>
        /// Asks the text encoder first and falls back to MTOM only when the result is null. For a
        /// non-nullable value type T the null test is false, so the text encoder's value is always
        /// returned.
        /// </summary>
        public override T GetProperty<T>()
        {
            T property = textEncoder.GetProperty<T>();
            if (property == null)
                return mtomEncoder.GetProperty<T>();
            return property;
        }

        /// <summary>
        /// Uses the same exact-match routing as IsContentTypeSupported, so the encoder that
        /// accepted a content type is the one that parses it.
        /// </summary>
        public override Message ReadMessage(ArraySegment<byte> buffer, BufferManager bufferManager, string contentType)
        {
            if (contentType.Equals("application/soap+xml"))
            {
                return textEncoder.ReadMessage(buffer, bufferManager, contentType);
            }
            else
            {
                return mtomEncoder.ReadMessage(buffer, bufferManager, contentType);
            }
        }

        public override Message ReadMessage(Stream stream, int maxSizeOfHeaders, string contentType)
        {
            if (contentType.Equals("application/soap+xml"))
            {
                return textEncoder.ReadMessage(stream, maxSizeOfHeaders, contentType);
            }
            else
            {
                return mtomEncoder.ReadMessage(stream, maxSizeOfHeaders, contentType);
            }
        }

        /// <summary>
        /// Replies are always written as text, whatever encoding the request arrived in.
        /// </summary>
        public override ArraySegment<byte> WriteMessage(Message message, int maxMessageSize, BufferManager bufferManager, int messageOffset)
        {
            return textEncoder.WriteMessage(message, maxMessageSize, bufferManager, messageOffset);
        }

        public override void WriteMessage(Message message, Stream stream)
        {
            textEncoder.WriteMessage(message, stream);
        }

    }

    /// <summary>
    /// Binding element that carries the encoder settings and plugs the composite encoder into a
    /// binding stack.
    /// </summary>
    public class CustomMessageEncodingBindingElement : MessageEncodingBindingElement
    {
        int maxReadPoolSize;
        int maxWritePoolSize;
        MessageVersion messageVersion;
        /// <summary>
        /// Kept as a name and only resolved to an Encoding when the factory is created.
        /// </summary>
        string encoding;

        public int MaxReadPoolSize
        {
            get { return maxReadPoolSize; }
            set { maxReadPoolSize = value; }
        }

        public int MaxWritePoolSize
        {
            get { return maxWritePoolSize; }
            set { maxWritePoolSize = value; }
        }

        public override MessageVersion MessageVersion
        {
            get { return messageVersion; }
            set { messageVersion = value; }
        }

        public string Encoding
        {
            get { return encoding; }
            set { encoding = value; }
        }

        public override MessageEncoderFactory CreateMessageEncoderFactory()
        {
            return new CustomMessageEncodingFactory(maxReadPoolSize, maxWritePoolSize, messageVersion, encoding);
        }

        /// <summary>
        /// Returns this same instance, so any clone the binding makes shares these settings.
        /// </summary>
        public override BindingElement Clone()
        {
            return this;
        }

        /// <summary>
        /// Registers itself in the binding parameters so the transport element below can find the
        /// message encoder, then builds the rest of the stack. The listener override does the same.
        /// </summary>
        public override IChannelFactory<TChannel> BuildChannelFactory<TChannel>(BindingContext context)
        {
            context.BindingParameters.Add(this);
            return context.BuildInnerChannelFactory<TChannel>();
        }

        public override IChannelListener<TChannel> BuildChannelListener<TChannel>(BindingContext context)
        {
            context.BindingParameters.Add(this);
            return context.BuildInnerChannelListener<TChannel>();
        }

        public override bool CanBuildChannelFactory<TChannel>(BindingContext context)
        {
            return context.CanBuildInnerChannelFactory<TChannel>();
        }

        public override bool CanBuildChannelListener<TChannel>(BindingContext context)
        {
            return context.CanBuildInnerChannelListener<TChannel>();
        }
    }

    public class CustomMessageEncodingFactory : MessageEncoderFactory
    {
        int maxReadPoolSize;
        int maxWritePoolSize;
        MessageVersion messageVersion;
        Encoding encoding;
        CustomMessageEncoder encoder;

        /// <summary>
        /// The encoder is built once here, so the properties read later always describe this one
        /// instance.
        /// </summary>
        public CustomMessageEncodingFactory(int maxReadPoolSize, int maxWritePoolSize, MessageVersion version, string encoding)
        {
            this.maxReadPoolSize = maxReadPoolSize;
            this.maxWritePoolSize = maxWritePoolSize;
            this.messageVersion = version;

            // Set up encoding
            switch (encoding)
            {
                case "utf-7":
                    this.encoding = Encoding.UTF7;
                    break;
                case "utf-32":
                    this.encoding = Encoding.UTF32;
                    break;
                case "unicode":
                    this.encoding = Encoding.Unicode;
                    break;
                default: // Default as utf-8
                    this.encoding = Encoding.UTF8;
                    break;
            }

            // Set up encoder
            this.encoder = new CustomMessageEncoder(maxReadPoolSize, maxWritePoolSize, version, this.encoding);
        }

        /// <summary>
        /// Returns the same encoder on every call, so its pools are shared across channels created
        /// from this factory.
        /// </summary>
        public override MessageEncoder Encoder
        {
            get { return this.encoder; }
        }

        public override MessageVersion MessageVersion
        {
            get { return this.encoder.MessageVersion; }
        }
    }

    /// <summary>
    /// Client formatter decorator that delegates serialization and deserialization to the wrapped
    /// formatter.
    /// </summary>
    public class CustomMessageFormatter : IClientMessageFormatter
    {
        readonly IClientMessageFormatter formatter;

        public CustomMessageFormatter(IClientMessageFormatter formatter)
        {
            this.formatter = formatter;
        }

        /// <summary>
        /// Writes the failure message to the console, then rethrows with the original stack trace.
        /// Callers still see the exception.
        /// </summary>
        public object DeserializeReply(Message message, object[] parameters)
        {
            object retVal = null;

            try
            {
                retVal = formatter.DeserializeReply(message, parameters);
            }
            catch (Exception exc)
            {
                Console.WriteLine("Failed to deserialize the service reply.");
                Console.WriteLine("\n{0}", exc.Message);
                throw;
            }
            return retVal;
        }

        /// <summary>
        /// The wrapped formatter builds the request first; CustomMessage only wraps the finished
        /// message.
        /// </summary>
        public Message SerializeRequest(MessageVersion messageVersion, object[] parameters)
        {
            return new CustomMessage(formatter.SerializeRequest(messageVersion, parameters));
        }
    }
}
