/*
 * Declares delegate, interface and enum types for several Newtonsoft.Json namespaces, with no
 * method bodies. The enums hold option values, some marked [Flags] so their members can be
 * combined bitwise.
 */
namespace Newtonsoft.Json.Utilities
{
    using System;

    /// <summary>
    /// A parameterless factory that returns a new T.
    /// </summary>
    internal delegate T Creator<T>();

    public delegate object D1();

    /// <summary>
    /// Receives the target first and then its arguments packed into a params array.
    /// </summary>
    internal delegate TResult MethodCall<T, TResult>(T target, params object[] args);

    /// <summary>
    /// Adds access to an underlying dictionary object on top of the non-generic IDictionary
    /// members; the two interfaces after it do the same for collections and lists.
    /// </summary>
    internal interface IWrappedDictionary : System.Collections.IEnumerable, System.Collections.ICollection, System.Collections.IDictionary
    {
        object UnderlyingDictionary { get; }
    }

    internal interface IWrappedCollection : System.Collections.IEnumerable, System.Collections.IList, System.Collections.ICollection
    {
        object UnderlyingCollection { get; }
    }

    internal interface IWrappedList : System.Collections.IEnumerable, System.Collections.IList, System.Collections.ICollection
    {
        object UnderlyingList { get; }
    }
}

namespace Newtonsoft.Json
{
    using System;

    /// <summary>
    /// Auto is 0, so it is the value of an unset field.
    /// </summary>
    public enum ObjectCreationHandling { Auto = 0, Reuse = 1, Replace = 2 }

    public enum ConstructorHandling { Default, AllowNonPublicDefaultConstructor }

    /// <summary>
    /// All is 3, which is Objects | Arrays. Auto is the separate bit 4, so All does not include it.
    /// </summary>
    [Flags]
    public enum TypeNameHandling { None = 0, Objects = 1, Arrays = 2, Auto = 4, All = 3 }

    /// <summary>
    /// IgnoreAndPopulate is 3, which is Ignore | Populate.
    /// </summary>
    [Flags]
    public enum DefaultValueHandling { Include = 0, Ignore = 1, Populate = 2, IgnoreAndPopulate = 3 }

    public enum ReferenceLoopHandling { Error = 0, Ignore = 1, Serialize = 2 }

    /// <summary>
    /// All is 3, which is Objects | Arrays.
    /// </summary>
    [Flags]
    public enum PreserveReferencesHandling { None = 0, Objects = 1, Arrays = 2, All = 3 }

    public enum Formatting { None = 0, Indented = 1 }

    public interface IJsonLineInfo
    {
        bool HasLineInfo();
        int LineNumber { get; }
        int LinePosition { get; }
    }

    public enum NullValueHandling { Include = 0, Ignore = 1 }

    public enum MissingMemberHandling { Ignore = 0, Error = 1 }

    /// <summary>
    /// OptOut is 0 and is therefore the default.
    /// </summary>
    public enum MemberSerialization { OptOut = 0, OptIn = 1 }

    public enum Required { Default = 0, AllowNull = 1, Always = 2 }
}

namespace Newtonsoft.Json.Schema
{
    public delegate void ValidationEventHandler(object sender, ValidationEventArgs e);

    public enum UndefinedSchemaIdHandling { None = 0, UseTypeName = 1, UseAssemblyQualifiedName = 2 }
}

namespace Newtonsoft.Json.Serialization
{
    /// <summary>
    /// Takes its arguments as a params array and returns object, not T.
    /// </summary>
    public delegate object ObjectConstructor<T>(params object[] args);

    public interface IContractResolver
    {
        JsonContract ResolveContract(System.Type type);
    }

    /// <summary>
    /// Both members take the target instance whose value is read or written.
    /// </summary>
    public interface IValueProvider
    {
        void SetValue(object target, object value);
        object GetValue(object target);
    }

    internal interface IMetadataTypeAttribute
    {
        System.Type MetadataClassType { get; }
    }
}

namespace Newtonsoft.Json.Linq
{
    using System;

    /// <summary>
    /// T is restricted to JToken, and indexing by key returns an IJEnumerable of JToken.
    /// </summary>
    public interface IJEnumerable<T> : System.Collections.IEnumerable, System.Collections.Generic.IEnumerable<T> where T : JToken
    {
        IJEnumerable<JToken> this[object key] { get; }
    }
}

namespace Newtonsoft.Json.Converters
{
    using System;

    /// <summary>
    /// Version is read-only, while Encoding and Standalone can also be set.
    /// </summary>
    internal interface IXmlDeclaration : IXmlNode
    {
        string Version { get; }
        string Encoding { get; set; }
        string Standalone { get; set; }
    }

    internal interface IXmlElement : IXmlNode
    {
        void SetAttributeNode(IXmlNode attribute);
        string GetPrefixOfNamespace(string namespaceURI);
    }

    /// <summary>
    /// Local is 0, so it is the default mode; RoundtripKind is 3.
    /// </summary>
    public enum JsonDateTimeSerializationMode { Local = 0, Utc = 1, Unspecified = 2, RoundtripKind = 3 }
}
