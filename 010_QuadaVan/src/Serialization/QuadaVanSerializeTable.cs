/*
 * Builds one process-wide registry that maps definition names to serializable classes and back,
 * and holds per-type pairs of to-string and to-object delegates. The registry is filled once,
 * while the type initializes, by scanning the entry assembly and its direct non-framework
 * references for classes that implement IZDockSerializable. Each class is registered under an
 * attribute-supplied name or its sanitized full name, and must have a parameterless constructor.
 * The static accessors then answer lookups, create fresh instances by name, and let callers set
 * delegates, all under one lock.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace QuadaVan.Serialization {
    public sealed class QuadaVanSerializeTable {
        /// <summary>
        /// Created during type initialization, so the assembly scan runs once, before the first
        /// static member is used; an exception thrown by the constructor surfaces as a
        /// TypeInitializationException on that use and on every later one.
        /// </summary>
        private static QuadaVanSerializeTable _me = new QuadaVanSerializeTable();

        // 定義ベースのインスタンス型を取得するman
        private Dictionary<string, Type> _names;
        // 型から定義表現を取得するman
        private Dictionary<Type, string> _namesRev;
        // tostirng()動作をdelegeteにて置き換え定義するman
        private Dictionary<Type, ToStringDelegete> _deleToString;
        // 文字列からオブジェクトへの変換をdelegeteにて置き換え定義するman
        private Dictionary<Type, ToObjectDelegete> _deleToObject;

        /// <summary>
        /// Every public static member locks on this object, so delegate registrations in
        /// SetDelegete never interleave with lookups.
        /// </summary>
        private static readonly object _sync = new object();

        private QuadaVanSerializeTable() {
            _names = new Dictionary<string, Type>();
            _namesRev = new Dictionary<Type, string>();
            _deleToString = new Dictionary<Type, ToStringDelegete>();
            _deleToObject = new Dictionary<Type, ToObjectDelegete>();

            // シリアライズ可能なインターフェース名
            string ivsName = typeof(IZDockSerializable).FullName;

            // The entry assembly is scanned first; a type already registered from it is skipped by
            // the ContainsKey checks if it is met again.
            Assembly me = Assembly.GetEntryAssembly();
            Type[] types = me.GetTypes();
            foreach (Type type in types) {
                if (!type.IsClass) { continue; }
                if (_namesRev.ContainsKey(type)) { continue; }
                // Only classes implementing the serializable interface, looked up by its full
                // name, are registered; interfaces, structs and other classes are ignored.
                if (type.GetInterface(ivsName) == null) { continue; }

                AddToMe(type);
            }

            // あとはこいつが依存してる構成物だ
            AssemblyName[] refAssemblies = me.GetReferencedAssemblies();
            foreach (AssemblyName aName in refAssemblies) {
                string name = aName.Name;
                // Framework assemblies are skipped by simple name, so only other referenced
                // assemblies are loaded and scanned, and only direct references of the entry
                // assembly, not their own references.
                if (name.Equals("mscorlib") || name.Equals("System") || name.StartsWith("System.")) { continue; }

                Assembly refAss = Assembly.Load(aName);
                Type[] refAssTypes = refAss.GetTypes();
                foreach (Type type in refAssTypes) {
                    if (!type.IsClass) { continue; }
                    if (_namesRev.ContainsKey(type)) { continue; }
                    if (type.GetInterface(ivsName) == null) { continue; }

                    AddToMe(type);
                }
            }
        }

        private Dictionary<Type, string> NamesRev {
            get { return _namesRev; }
        }

        private Dictionary<string, Type> Names {
            get { return _names; }
        }

        private Dictionary<Type, ToStringDelegete> ToStringDele {
            get { return _deleToString; }
        }

        private Dictionary<Type, ToObjectDelegete> ToObjectDele {
            get { return _deleToObject; }
        }

        /// <summary>
        /// Registers a type under its definition name in both directions, which keeps _names and
        /// _namesRev exact inverses of each other.
        /// </summary>
        private void AddToMe(Type type) {
            if (_namesRev.ContainsKey(type)) { return; }

            string defname = null;

            object[] attrs = type.GetCustomAttributes(typeof(QuadaVanSerializeAttribute), false);
            // Only an attribute whose runtime type is exactly QuadaVanSerializeAttribute counts,
            // so subclasses are skipped, and the first match wins.
            foreach (object a in attrs) {
                if (a.GetType() != typeof(QuadaVanSerializeAttribute)) { continue; }
                QuadaVanSerializeAttribute tAttr = a as QuadaVanSerializeAttribute;

                defname = tAttr.Name;
                break;
            }

            // With no attribute, or one whose name is empty, the type's full name is used with
            // each space replaced by an underscore, so a name containing "A B" becomes "A_B".
            if (defname == null || defname.Length == 0) {
                defname = type.FullName;
                defname = defname.Replace(" ", "_");
            }
            if (defname == null || defname.Length == 0) {
                throw new QuadaVanSerializeException("");
            }

            // Two types mapping to the same name, such as two attributes with equal names, stop
            // registration with an exception instead of one silently replacing the other.
            if (_names.ContainsKey(defname)) {
                throw new QuadaVanSerializeException("");
            }

            // A type with no parameterless instance constructor is rejected here, because
            // GetInstance can only create objects through that constructor.
            ConstructorInfo cInfo = GetConstructor(type);
            if (cInfo == null) {
                throw new QuadaVanSerializeException("");
            }

            _names.Add(defname, type);
            _namesRev.Add(type, defname);
        }

        /// <summary>
        /// Looks up a parameterless instance constructor of any visibility and returns null when
        /// none exists; a reflection failure is rethrown as a plain Exception.
        /// </summary>
        private static ConstructorInfo GetConstructor(Type type) {

            ConstructorInfo cInfo = null;
            try {
                cInfo = type.GetConstructor(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.CreateInstance | BindingFlags.ExactBinding, null, CallingConventions.HasThis, Type.EmptyTypes, new ParameterModifier[] { });
            } catch (Exception) {
                throw new Exception("GetConstructor");
            }
            return cInfo;
        }

        public static bool HasName(string defname) {
            bool ret;
            lock (_sync) {
                ret = _me.Names.ContainsKey(defname);
            }
            return ret;
        }

        public static bool HasType(Type type) {
            bool ret;
            lock (_sync) {
                ret = _me.NamesRev.ContainsKey(type);
            }
            return ret;
        }

        /// <summary>
        /// Creates a fresh instance for a registered name; an unknown name or a throwing
        /// constructor is reported as QuadaVanSerializeException.
        /// </summary>
        public static IZDockSerializable GetInstance(string name) {
            lock (_sync) {
                try {
                    ConstructorInfo cInfo = GetConstructor(_me.Names[name]);

                    object tempObj = cInfo.Invoke(null);
                    // The object is cast with as, so an instance that does not implement the
                    // interface comes back as null instead of throwing.
                    IZDockSerializable ret = tempObj as IZDockSerializable;
                    return ret;
                } catch (Exception) {
                    throw new QuadaVanSerializeException("");
                }
            }
        }

        public static string GetName(Type type) {
            string ret;
            lock (_sync) {
                // An unregistered type is not caught here, so the dictionary's
                // KeyNotFoundException reaches the caller; HasType can be checked first.
                ret = _me.NamesRev[type];
            }
            return ret;
        }

        #region property methods

        /// <summary>
        /// Both delegate dictionaries are always written together, which lets HasDelegete check
        /// just one of them; a later call for the same type replaces both delegates.
        /// </summary>
        public static void SetDelegete(Type type, ToStringDelegete tostring, ToObjectDelegete toobject) {
            lock (_sync) {
                if (!_me.ToStringDele.ContainsKey(type)) {
                    _me.ToStringDele.Add(type, tostring);
                    _me.ToObjectDele.Add(type, toobject);
                } else {
                    _me.ToStringDele[type] = tostring;
                    _me.ToObjectDele[type] = toobject;
                }
            }
        }

        public static bool HasDelegete(Type type) {
            bool ret;
            lock (_sync) {
                ret = _me.ToStringDele.ContainsKey(type);
            }
            return ret;
        }

        public static ToStringDelegete ToStringDelegete(Type type) {
            ToStringDelegete ret;
            lock (_sync) {
                // Throws KeyNotFoundException when no delegates were set for the type; HasDelegete
                // can be checked beforehand.
                ret = _me.ToStringDele[type];
            }
            return ret;
        }

        public static ToObjectDelegete ToObjectDelegete(Type type) {
            ToObjectDelegete ret;
            lock (_sync) {
                ret = _me.ToObjectDele[type];
            }
            return ret;
        }

        #endregion
    }
}
