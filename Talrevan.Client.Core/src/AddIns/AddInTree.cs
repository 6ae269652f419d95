using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Xml;
using Talrevan.Client.Core.AddIns.Codons;
using Talrevan.Client.Core.AddIns.Conditions;

namespace Talrevan.Client.Core.AddIns
{
    /// <summary>
    /// Marks a codon field that is filled from the XML attribute of the same name.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class XmlMemberAttribute : Attribute
    {
        private string name;
        private bool isRequired;

        public XmlMemberAttribute(string name)
        {
            this.name = name;
        }

        public string Name
        {
            get { return name; }
        }

        /// <summary>
        /// When true, a codon element lacking the attribute fails the load. Otherwise the field
        /// keeps its initializer.
        /// </summary>
        public bool IsRequired
        {
            get { return isRequired; }
            set { isRequired = value; }
        }
    }

    /// <summary>
    /// One .addin file: the assemblies it imports, in which its codons' classes are found.
    /// </summary>
    public class AddIn
    {
        private readonly ArrayList assemblies = new ArrayList();

        public AddIn(string directory, XmlElement runtime)
        {
            // This assembly goes in first, and each import is inserted before the last entry. So
            // it stays last and imports keep file order: imports A, B give [A, B, this].
            // CreateObject searches in that order, so an import's class shadows one of the same
            // name here.
            assemblies.Add(typeof(AddIn).Assembly);
            if (runtime == null)
                return;
            foreach (XmlElement import in runtime.GetElementsByTagName("Import"))
            {
                string file = import.GetAttribute("assembly");
                Assembly assembly;
                try
                {
                    // The assembly is loaded by name first. Only if that finds no file is the path
                    // beside the .addin tried; other load errors propagate.
                    assembly = Assembly.Load(Path.GetFileNameWithoutExtension(file));
                }
                catch (FileNotFoundException)
                {
                    assembly = Assembly.LoadFrom(Path.Combine(directory, file));
                }
                assemblies.Insert(assemblies.Count - 1, assembly);
            }
        }

        public ArrayList Assemblies
        {
            get { return assemblies; }
        }

        public object CreateObject(string className)
        {
            foreach (Assembly assembly in assemblies)
            {
                Type type = assembly.GetType(className);
                if (type != null)
                    return Activator.CreateInstance(type, true);
            }
            throw new TypeLoadException("The add-in imports no class " + className + ".");
        }
    }

    /// <summary>
    /// A node of the add-in tree: the codons registered at its path, and the nodes below it.
    /// </summary>
    public class AddInTreeNode
    {
        /// <summary>
        /// codons and conditions are parallel lists: entry i of conditions holds codon i's
        /// conditions.
        /// </summary>
        private readonly ArrayList codons = new ArrayList();
        private readonly ArrayList conditions = new ArrayList();
        private readonly Hashtable childNodes = new Hashtable();
        private readonly ArrayList childNames = new ArrayList();

        /// <summary>The child nodes in the order their paths were first named.</summary>
        public AddInTreeNode[] ChildNodes
        {
            get
            {
                AddInTreeNode[] nodes = new AddInTreeNode[childNames.Count];
                for (int i = 0; i < nodes.Length; i++)
                    nodes[i] = (AddInTreeNode)childNodes[childNames[i]];
                return nodes;
            }
        }

        internal AddInTreeNode GetChild(string name, bool create)
        {
            AddInTreeNode node = (AddInTreeNode)childNodes[name];
            if (node == null && create)
            {
                node = new AddInTreeNode();
                childNodes[name] = node;
                childNames.Add(name);
            }
            return node;
        }

        internal void AddCodon(ICodon codon, Condition[] codonConditions)
        {
            codons.Add(codon);
            conditions.Add(codonConditions);
        }

        public ArrayList BuildChildItems(object owner)
        {
            return BuildChildItems(owner, null);
        }

        /// <summary>
        /// Builds one item per codon in registration order. A codon whose condition fails with
        /// Exclude is left out; the others get the failed action and the items built below them.
        /// </summary>
        public ArrayList BuildChildItems(object owner, object tag)
        {
            ArrayList items = new ArrayList();
            for (int i = 0; i < codons.Count; i++)
            {
                ICodon codon = (ICodon)codons[i];
                ConditionFailedAction action = ConditionFailedAction.Nothing;
                // Every condition is checked and the last failing one decides. If an outer Disable
                // and an inner Exclude both fail, the codon is excluded; the reverse leaves it
                // disabled.
                foreach (Condition condition in (Condition[])conditions[i])
                    if (!condition.IsValid(owner))
                        action = condition.Action;
                if (action == ConditionFailedAction.Exclude)
                    continue;
                // Children hang under the codon's ID, so codons sharing an ID at one node share
                // children.
                AddInTreeNode child = GetChild(codon.ID, false);
                ArrayList subItems = child == null ? new ArrayList() : child.BuildChildItems(owner, tag);
                object item = codon.BuildItem(owner, tag, subItems, action);
                if (item != null)
                    items.Add(item);
            }
            return items;
        }
    }

    /// <summary>
    /// The add-in tree: every .addin file's extensions hung at their paths.
    /// </summary>
    public class AddInTree
    {
        private readonly AddInTreeNode root = new AddInTreeNode();
        private readonly Hashtable codonTypes = new Hashtable();

        public AddInTree(params string[] addInFiles)
        {
            foreach (string file in addInFiles)
                Load(file);
        }

        public AddInTreeNode GetTreeNode(string path)
        {
            AddInTreeNode node = root;
            // Empty segments are skipped, so "/a//b/" reaches the same node as "a/b".
            foreach (string name in path.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
            {
                node = node.GetChild(name, false);
                if (node == null)
                    throw new ArgumentException("The add-in tree has no path " + path + ".");
            }
            return node;
        }

        private void Load(string file)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(file);
            // The full path lets imports resolve beside the .addin whatever the working directory.
            // Runtime may be absent, which leaves only this assembly.
            AddIn addIn = new AddIn(Path.GetDirectoryName(Path.GetFullPath(file)), (XmlElement)doc.DocumentElement.SelectSingleNode("Runtime"));
            // Codon names are registered before any extension is read, so extensions can use
            // codons from their own file's imports. A later registration of a name replaces an
            // earlier one.
            foreach (Assembly assembly in addIn.Assemblies)
                foreach (Type type in assembly.GetTypes())
                    foreach (CodonNameAttribute name in type.GetCustomAttributes(typeof(CodonNameAttribute), false))
                        codonTypes[name.Name] = type;
            foreach (XmlElement extension in doc.DocumentElement.SelectNodes("Extension"))
            {
                AddInTreeNode node = root;
                foreach (string name in extension.GetAttribute("path").Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
                    node = node.GetChild(name, true);
                AddCodons(addIn, node, extension, new Condition[0]);
            }
        }

        private void AddCodons(AddIn addIn, AddInTreeNode node, XmlElement parent, Condition[] conditions)
        {
            foreach (XmlNode xmlNode in parent.ChildNodes)
            {
                XmlElement element = xmlNode as XmlElement;
                if (element == null)
                    continue;
                if (element.Name == "Condition")
                {
                    // A fresh array, so these conditions apply only to codons inside this element
                    // and accumulate outer first.
                    Condition[] inner = new Condition[conditions.Length + 1];
                    conditions.CopyTo(inner, 0);
                    inner[conditions.Length] = new Condition(element);
                    AddCodons(addIn, node, element, inner);
                    continue;
                }
                Type type = (Type)codonTypes[element.Name];
                if (type == null)
                    throw new ArgumentException("No codon is named " + element.Name + ".");
                AbstractCodon codon = (AbstractCodon)Activator.CreateInstance(type);
                codon.AddIn = addIn;
                // Walking the base types with DeclaredOnly reaches private base fields such as
                // AbstractCodon's id and class, which GetFields on the derived type would not
                // return.
                for (Type t = type; t != typeof(object); t = t.BaseType)
                    foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        foreach (XmlMemberAttribute member in field.GetCustomAttributes(typeof(XmlMemberAttribute), false))
                        {
                            if (element.HasAttribute(member.Name))
                                field.SetValue(codon, Convert.ChangeType(element.GetAttribute(member.Name), field.FieldType));
                            else if (member.IsRequired)
                                throw new ArgumentException(element.Name + " needs the attribute " + member.Name + ".");
                        }
                node.AddCodon(codon, conditions);
                if (element.HasChildNodes)
                    AddCodons(addIn, node.GetChild(codon.ID, true), element, new Condition[0]);
            }
        }
    }

    /// <summary>
    /// The program's add-in tree, read at first use from the .addin files beside the program.
    /// </summary>
    public class AddInTreeSingleton
    {
        private static AddInTree addInTree;

        public static AddInTree AddInTree
        {
            get
            {
                // The tree is built on first read. Sorting fixes the load order, and with it which
                // codon name wins and the order of codons at shared paths.
                if (addInTree == null)
                {
                    string[] files = Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, "*.addin");
                    Array.Sort(files);
                    addInTree = new AddInTree(files);
                }
                return addInTree;
            }
            set { addInTree = value; }
        }
    }
}
