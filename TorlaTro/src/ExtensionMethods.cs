/*
 * Helpers that build XML elements and attributes through the owning document and attach them to a
 * node. Shorter overloads pass null for the value and attributes to the full version. The element
 * methods return the new element, while the attribute method returns the node it was called on, so
 * calls can be chained.
 */
using System.Collections.Generic;
using System.Xml;

namespace TorlaTro
{
    public static class ExtensionMethods
    {
        public static XmlNode AppendNewElement(this XmlNode element, string name)
        {
            return AppendNewElement(element, name, null);
        }

        public static XmlNode AppendNewElement(this XmlNode element, string name, string value)
        {
            return AppendNewElement(element, name, value, null);
        }

        public static XmlNode AppendNewElement(this XmlNode element, string name, string value,
            params KeyValuePair<string, string>[] attributes)
        {
            // An XmlDocument has no OwnerDocument, so the node itself is used as the document when
            // appending a root element.
            var ownerDoc = element.OwnerDocument ?? (XmlDocument)element;
            var newElement = ownerDoc.CreateElement(name);
            if (value != null)
                newElement.InnerText = value;
            // The overload above passes null explicitly as the params array, so null must be
            // handled here.
            if (attributes != null)
                foreach (var attributePair in attributes)
                    AppendNewAttribute(newElement, attributePair.Key, attributePair.Value);
            element.AppendChild(newElement);
            return newElement;
        }

        public static XmlNode AppendNewAttribute(this XmlNode element, string name, string value)
        {
            XmlAttribute attribute = element.OwnerDocument.CreateAttribute(name);
            attribute.Value = value;
            // Appending an attribute whose name already exists on the element replaces the old
            // one.
            element.Attributes.Append(attribute);
            return element;
        }
    }
}
