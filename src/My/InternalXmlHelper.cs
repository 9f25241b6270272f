/*
 * Reads or writes the text or one attribute of only the first element in a sequence of XElements,
 * builds attributes that vanish when their value is null, and strips namespace declarations from
 * elements into a shared list. CreateNamespaceAttribute tags each declaration it makes with its
 * XNamespace as an annotation, and RemoveNamespaceAttributes acts only on declarations that carry
 * that tag. For each tagged declaration it checks the in-scope prefix and namespace pairs first,
 * then the shared list. The nested closure keeps those three inputs so one removal can be applied
 * element by element, all feeding the same list.
 */
namespace gSendMail.My
{
    [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
    [global::System.Diagnostics.DebuggerNonUserCode()]
    sealed partial class InternalXmlHelper
    {
        /// <summary>
        /// The constructor is private and every member is static, so the class is never
        /// instantiated.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        private InternalXmlHelper()
        {
        }

        /// <summary>
        /// Returns the Value of the first element and never looks at later ones, so elements with
        /// texts "x" and "y" give "x"; an empty sequence gives null.
        /// </summary>
        public static string get_Value(global::System.Collections.Generic.IEnumerable<global::System.Xml.Linq.XElement> source)
        {
            foreach (global::System.Xml.Linq.XElement item in source)
                return item.Value;
            return null;
        }

        public static void set_Value(global::System.Collections.Generic.IEnumerable<global::System.Xml.Linq.XElement> source, string value)
        {
            foreach (global::System.Xml.Linq.XElement item in source)
            {
                item.Value = value;
                // Stopping here keeps the write to the first element only; an empty sequence
                // changes nothing.
                break;
            }
        }

        public static string get_AttributeValue(global::System.Collections.Generic.IEnumerable<global::System.Xml.Linq.XElement> source, global::System.Xml.Linq.XName name)
        {
            // The explicit string conversion of a missing attribute yields null, so both a missing
            // attribute and an empty sequence give null.
            foreach (global::System.Xml.Linq.XElement item in source)
                return (string)item.Attribute(name);
            return null;
        }

        public static void set_AttributeValue(global::System.Collections.Generic.IEnumerable<global::System.Xml.Linq.XElement> source, global::System.Xml.Linq.XName name, string value)
        {
            foreach (global::System.Xml.Linq.XElement item in source)
            {
                // XElement.SetAttributeValue removes the attribute when value is null, so this can
                // also delete it, again on the first element only.
                item.SetAttributeValue(name, value);
                break;
            }
        }

        public static string get_AttributeValue(global::System.Xml.Linq.XElement source, global::System.Xml.Linq.XName name)
        {
            return (string)source.Attribute(name);
        }

        public static void set_AttributeValue(global::System.Xml.Linq.XElement source, global::System.Xml.Linq.XName name, string value)
        {
            source.SetAttributeValue(name, value);
        }

        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public static global::System.Xml.Linq.XAttribute CreateAttribute(global::System.Xml.Linq.XName name, object value)
        {
            // A null value gives a null attribute, and XElement construction ignores null content,
            // so such an attribute is left out of the element rather than written empty.
            return (value == null) ? null : new global::System.Xml.Linq.XAttribute(name, value);
        }

        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public static global::System.Xml.Linq.XAttribute CreateNamespaceAttribute(global::System.Xml.Linq.XName name, global::System.Xml.Linq.XNamespace ns)
        {
            var attr = new global::System.Xml.Linq.XAttribute(name, ns.NamespaceName);
            // The annotation is the only thing RemoveNamespaceAttributes uses to recognise
            // declarations it may remove or move; declarations without it always stay where they
            // are.
            attr.AddAnnotation(ns);
            return attr;
        }

        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public static object RemoveNamespaceAttributes(string[] inScopePrefixes, global::System.Xml.Linq.XNamespace[] inScopeNs, global::System.Collections.Generic.List<global::System.Xml.Linq.XAttribute> attributes, object obj)
        {
            // Dispatches on the runtime type: an XElement goes to the element overload and any
            // other IEnumerable to the overload taking a sequence, while null and all other
            // objects come back unchanged.
            if (obj != null)
            {
                var elem = obj as global::System.Xml.Linq.XElement;
                if (elem != null)
                    return RemoveNamespaceAttributes(inScopePrefixes, inScopeNs, attributes, elem);
                var enumerable = obj as global::System.Collections.IEnumerable;
                if (enumerable != null)
                    return RemoveNamespaceAttributes(inScopePrefixes, inScopeNs, attributes, enumerable);
            }

            return obj;
        }

        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public static global::System.Xml.Linq.XElement RemoveNamespaceAttributes(string[] inScopePrefixes, global::System.Xml.Linq.XNamespace[] inScopeNs, global::System.Collections.Generic.List<global::System.Xml.Linq.XAttribute> attributes, global::System.Xml.Linq.XElement e)
        {
            if (e != null)
            {
                // The element is edited in place while its attribute chain is walked.
                global::System.Xml.Linq.XAttribute next = e.FirstAttribute;
                while (next != null)
                {
                    var curr = next;
                    // The next attribute is taken before curr can be removed, because a detached
                    // attribute's NextAttribute is null and the walk would stop there.
                    next = curr.NextAttribute;
                    if (curr.IsNamespaceDeclaration)
                    {
                        var ns = curr.Annotation<global::System.Xml.Linq.XNamespace>();
                        // For xmlns:p="urn:a" the local name is "p", the prefix used in every
                        // comparison below.
                        string name = curr.Name.LocalName;
                        if (ns != null)
                        {
                            if (inScopePrefixes != null && inScopeNs != null)
                            {
                                // The two arrays are paired by index, so inScopeNs must have at
                                // least as many entries as inScopePrefixes. With prefixes ["p"]
                                // and namespaces [urn:a], xmlns:p="urn:a" is removed as already in
                                // scope, xmlns:p="urn:b" stays on the element, and in both cases
                                // the lookup ends at the first prefix that matches.
                                for (int i = 0; i < inScopePrefixes.Length; i++)
                                {
                                    string prefix = inScopePrefixes[i];
                                    var prefNs = inScopeNs[i];
                                    if (name.Equals(prefix))
                                    {
                                        // XNamespace instances are atomised, one per URI, so ==
                                        // here compares namespace URIs.
                                        if (ns == prefNs)
                                            curr.Remove();
                                        curr = null;
                                        break;
                                    }
                                }
                            }

                            if (curr != null)
                            {
                                if (attributes != null)
                                {
                                    // Next the declaration is compared with those already
                                    // collected, using the same rule: same prefix and namespace
                                    // means it is dropped as a duplicate, same prefix with another
                                    // namespace means it stays on the element.
                                    for (int i = 0; i < attributes.Count; i++)
                                    {
                                        var registeredAttribute = attributes[i];
                                        string registeredName = registeredAttribute.Name.LocalName;
                                        var registeredNs = registeredAttribute.Annotation<global::System.Xml.Linq.XNamespace>();
                                        if (registeredNs != null)
                                        {
                                            if (name.Equals(registeredName))
                                            {
                                                if (ns == registeredNs)
                                                    curr.Remove();
                                                curr = null;
                                                break;
                                            }
                                        }
                                    }
                                }

                                if (curr != null)
                                {
                                    // A prefix met for the first time is detached and added to the
                                    // shared list, so any later element declaring the same prefix
                                    // and namespace loses its copy.
                                    curr.Remove();
                                    attributes.Add(curr);
                                }
                            }
                        }
                    }

                    curr = next;
                }
            }

            // The same element is returned, now without the declarations that were removed or
            // moved.
            return e;
        }

        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private sealed class RemoveNamespaceAttributesClosure
        {
            private readonly string[] m_inScopePrefixes;
            private readonly global::System.Xml.Linq.XNamespace[] m_inScopeNs;
            private readonly global::System.Collections.Generic.List<global::System.Xml.Linq.XAttribute> m_attributes;

            [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
            internal RemoveNamespaceAttributesClosure(string[] inScopePrefixes, global::System.Xml.Linq.XNamespace[] inScopeNs, global::System.Collections.Generic.List<global::System.Xml.Linq.XAttribute> attributes)
            {
                m_inScopePrefixes = inScopePrefixes;
                m_inScopeNs = inScopeNs;
                m_attributes = attributes;
            }

            [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
            internal global::System.Xml.Linq.XElement ProcessXElement(global::System.Xml.Linq.XElement elem)
            {
                return InternalXmlHelper.RemoveNamespaceAttributes(m_inScopePrefixes, m_inScopeNs, m_attributes, elem);
            }

            [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
            internal object ProcessObject(object obj)
            {
                var elem = obj as global::System.Xml.Linq.XElement;
                if (elem != null)
                    return InternalXmlHelper.RemoveNamespaceAttributes(m_inScopePrefixes, m_inScopeNs, m_attributes, elem);
                return obj;
            }
        }
    }
}
