// Replacement of the EWS Managed API (stand-in, not Microsoft's code): items keep each value that
// was set under its property's name, and Save sends them all to the server as XML.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Xml;
using System.Xml.Linq;

namespace Microsoft.Exchange.WebServices.Data
{
    public enum BodyType { HTML, Text }

    public enum MapiPropertyType
    {
        ApplicationTime = 0, ApplicationTimeArray, Binary, BinaryArray, Boolean, CLSID, CLSIDArray, Currency, CurrencyArray,
        Double, DoubleArray, Error, Float, Integer, IntegerArray, Long, LongArray, Null, Object, ObjectArray, Short, ShortArray,
        SystemTime, SystemTimeArray, String, StringArray
    }

    public class ItemId
    {
        public ItemId(string uniqueId)
        {
            UniqueId = uniqueId;
        }

        public string UniqueId { get; }
    }

    public class MessageBody
    {
        public MessageBody(BodyType bodyType, string text)
        {
            BodyType = bodyType;
            Text = text;
        }

        public BodyType BodyType { get; }
        public string Text { get; }
    }

    public class MimeContent
    {
        public MimeContent(string characterSet, byte[] content)
        {
            CharacterSet = characterSet;
            Content = content;
        }

        public string CharacterSet { get; }
        public byte[] Content { get; }
    }

    public class ExtendedPropertyDefinition
    {
        public ExtendedPropertyDefinition(int tag, MapiPropertyType mapiType)
        {
            Tag = tag;
            MapiType = mapiType;
        }

        public int Tag { get; }
        public MapiPropertyType MapiType { get; }
    }

    internal class ExtendedProperty
    {
        public ExtendedProperty(ExtendedPropertyDefinition propertyDefinition, object value)
        {
            PropertyDefinition = propertyDefinition;
            Value = value;
        }

        public ExtendedPropertyDefinition PropertyDefinition { get; }
        public object Value { get; }
    }

    public class FileAttachment
    {
        private readonly string fileName;

        internal FileAttachment(string name, string fileName)
        {
            Name = name;
            this.fileName = fileName;
        }

        public string Name { get; }
        public bool IsInline { get; set; }
        public string ContentId { get; set; }
        /// <summary>
        /// The file is read again on each access, whereas in the EWS Managed API Content holds
        /// bytes only after the attachment has been loaded.
        /// </summary>
        public byte[] Content => File.ReadAllBytes(fileName);
    }

    public class AttachmentCollection : List<FileAttachment>
    {
        public FileAttachment AddFileAttachment(string fileName)
        {
            return AddFileAttachment(Path.GetFileName(fileName), fileName);
        }

        public FileAttachment AddFileAttachment(string name, string fileName)
        {
            var attachment = new FileAttachment(name, fileName);
            Add(attachment);
            return attachment;
        }
    }

    /// <summary>
    /// This stub has only the constructor that takes strings, whereas the EWS Managed API also has
    /// a parameterless one.
    /// </summary>
    public class StringList : List<string>
    {
        public StringList(IEnumerable<string> strings) : base(strings) { }
    }

    public class Item
    {
        private readonly ExchangeService service;
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public Item(ExchangeService service)
        {
            this.service = service;
        }

        public ItemId Id { get; private set; }
        public string Subject { get => Get<string>(); set => Set(value); }
        public string ItemClass { get => Get<string>(); set => Set(value); }
        public MessageBody Body { get => Get<MessageBody>(); set => Set(value); }
        public StringList Categories { get => Get<StringList>(); set => Set(value); }
        public MimeContent MimeContent { get => Get<MimeContent>(); set => Set(value); }
        public AttachmentCollection Attachments => GetOrAdd<AttachmentCollection>();

        public void SetExtendedProperty(ExtendedPropertyDefinition extendedPropertyDefinition, object value)
        {
            // Each call adds an entry, so setting one definition twice keeps both, whereas the EWS
            // Managed API replaces the value of a property that is already set.
            GetOrAdd<List<ExtendedProperty>>("ExtendedProperties").Add(new ExtendedProperty(extendedPropertyDefinition, value));
        }

        public void Save(WellKnownFolderName parentFolderName)
        {
            Save(new FolderId(parentFolderName));
        }

        public void Save(FolderId parentFolderId)
        {
            // The item goes out as one element named after its runtime type, holding every value
            // set so far, instead of a SOAP CreateItem request.
            var request = new XElement("CreateItem", new XAttribute("ParentFolderId", parentFolderId.UniqueId), ToXml(GetType().Name, values));
            Id = new ItemId((string)service.Send(request).Attribute("Id"));
        }

        protected T Get<T>([CallerMemberName] string name = null)
        {
            return values.TryGetValue(name, out object value) ? (T)value : default(T);
        }

        protected void Set(object value, [CallerMemberName] string name = null)
        {
            values[name] = value;
        }

        protected T GetOrAdd<T>([CallerMemberName] string name = null) where T : new()
        {
            if (!values.ContainsKey(name))
            {
                values[name] = new T();
            }
            return (T)values[name];
        }

        // One way for every value: text for plain values, a child for each entry of a collection,
        // and a child for each property of any other object, with its type.
        private static XElement ToXml(string name, object value)
        {
            var xml = new XElement(name);
            switch (value)
            {
                case null:
                    break;
                case DateTime date:
                    xml.Value = XmlConvert.ToString(date, XmlDateTimeSerializationMode.RoundtripKind);
                    break;
                case bool flag:
                    xml.Value = XmlConvert.ToString(flag);
                    break;
                case TimeZoneInfo zone:
                    xml.Value = zone.Id;
                    break;
                case byte[] bytes:
                    xml.Value = Convert.ToBase64String(bytes);
                    break;
                case string _:
                case Enum _:
                    xml.Value = value.ToString();
                    break;
                case IFormattable number:
                    xml.Value = number.ToString(null, CultureInfo.InvariantCulture);
                    break;
                case IDictionary entries:
                    foreach (DictionaryEntry entry in entries)
                    {
                        xml.Add(ToXml(entry.Key.ToString(), entry.Value));
                    }
                    break;
                case IEnumerable list:
                    foreach (object entry in list)
                    {
                        xml.Add(ToXml(entry.GetType().Name, entry));
                    }
                    break;
                default:
                    xml.SetAttributeValue("Type", value.GetType().Name);
                    foreach (PropertyInfo property in value.GetType().GetProperties())
                    {
                        if (property.GetValue(value) is object propertyValue)
                        {
                            xml.Add(ToXml(property.Name, propertyValue));
                        }
                    }
                    break;
            }
            return xml;
        }
    }

    public enum Importance { Low = 0, Normal, High }

    public class EmailMessage : Item
    {
        public EmailMessage(ExchangeService service) : base(service) { }

        public Importance Importance { get => Get<Importance>(); set => Set(value); }
    }
}
