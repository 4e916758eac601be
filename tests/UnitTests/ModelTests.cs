/*
 * Loads the conceptual model embedded beside the entity classes as plain XML and compares it with
 * what ObjectItemCollection builds from the classes' attributes. Entities, their properties, keys
 * and navigation properties, associations and the entity container's sets are each turned into
 * strings on both sides. Each pair of lists is sorted before it is compared. A second test reads
 * UpdateList.xml from the test output folder with XmlSerializer and checks each part it names.
 */
using System;
using System.Collections.Generic;
using System.Data.Metadata.Edm;
using System.Data.Objects;
using System.Data.Objects.DataClasses;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using System.Xml.Serialization;
using EvveLia;
using SqlLiteDB;
using Xunit;

namespace UnitTests
{
    /// <summary>
    /// Mono's System.Data.Entity carries no schema files, so the model's XML cannot be loaded
    /// here; the conceptual part is read as XML and held against the entity classes as Entity
    /// Framework itself reads them from their attributes.
    /// </summary>
    public class ModelTests
    {
        /// <summary>
        /// The conceptual schema namespace, used to qualify every element name read from the model.
        /// </summary>
        private static readonly XNamespace Edm = "http://schemas.microsoft.com/ado/2008/09/edm";
        /// <summary>
        /// Maps the multiplicity text of an association end to the RelationshipMultiplicity enum
        /// name, so both sides print the same word; any other text throws KeyNotFoundException.
        /// </summary>
        private static readonly Dictionary<string, string> Multiplicities = new Dictionary<string, string>
        {
            { "1", "One" }, { "0..1", "ZeroOrOne" }, { "*", "Many" }
        };

        /// <summary>
        /// Gives the model name of a class as namespace dot name from its EdmTypeAttribute; a class
        /// without the attribute throws NullReferenceException here.
        /// </summary>
        private static string EdmName(Type type)
        {
            var attribute = type.GetCustomAttribute<EdmTypeAttribute>();
            return attribute.NamespaceName + "." + attribute.Name;
        }

        /// <summary>
        /// Ordinal sorting makes each comparison independent of declaration order and of the
        /// current culture.
        /// </summary>
        private static List<string> Sorted(IEnumerable<string> items)
        {
            return items.OrderBy(i => i, StringComparer.Ordinal).ToList();
        }

        [Fact]
        public void ConceptualModelMatchesEntityClasses()
        {
            XElement schema;
            // GetManifestResourceStream returns null when no resource of that name exists, and
            // XDocument.Load then throws.
            using (var stream = typeof(Product).Assembly.GetManifestResourceStream("dbModel.csdl"))
            {
                schema = XDocument.Load(stream).Root;
            }
            // The trailing dot lets an entity name be prefixed directly, giving the same form as
            // EdmName.
            string ns = schema.Attribute("Namespace").Value + ".";

            var classes = new ObjectItemCollection();
            classes.LoadFromAssembly(typeof(Product).Assembly);
            // The key is the attribute's model name, so it matches ns plus the XML Name; two
            // classes with the same model name make ToDictionary throw.
            var entities = classes.GetItems<EntityType>().ToDictionary(t => EdmName(classes.GetClrType(t)));
            var conceptual = schema.Elements(Edm + "EntityType").ToList();

            // Checks that both sides hold the same set of entity names before the loop indexes the
            // dictionary with them.
            Assert.Equal(Sorted(entities.Keys), Sorted(conceptual.Select(e => ns + e.Attribute("Name").Value)));
            foreach (var element in conceptual)
            {
                var entity = entities[ns + element.Attribute("Name").Value];
                // Each property becomes Name:Type:nullable, with a missing Nullable attribute read
                // as true, as the CSDL default is; a property of ID of type Int64 that is not
                // nullable prints ID:Int64:false on both sides. The cast to PrimitiveType expects
                // only primitive properties.
                Assert.Equal(
                    Sorted(element.Elements(Edm + "Property").Select(p => p.Attribute("Name").Value + ":" + p.Attribute("Type").Value + ":" + ((string)p.Attribute("Nullable") ?? "true").ToLowerInvariant())),
                    Sorted(entity.Properties.Select(p => p.Name + ":" + ((PrimitiveType)p.TypeUsage.EdmType).PrimitiveTypeKind + ":" + p.Nullable.ToString().ToLowerInvariant())));
                // Key members are compared by name alone.
                Assert.Equal(
                    Sorted(element.Element(Edm + "Key").Elements(Edm + "PropertyRef").Select(k => k.Attribute("Name").Value)),
                    Sorted(entity.KeyMembers.Select(k => k.Name)));
                // A navigation property becomes Name:Relationship:FromRole>ToRole, with the
                // relationship's full name on the class side.
                Assert.Equal(
                    Sorted(element.Elements(Edm + "NavigationProperty").Select(n => n.Attribute("Name").Value + ":" + n.Attribute("Relationship").Value + ":" + n.Attribute("FromRole").Value + ">" + n.Attribute("ToRole").Value)),
                    Sorted(entity.NavigationProperties.Select(n => n.Name + ":" + n.RelationshipType.NamespaceName + "." + n.RelationshipType.Name + ":" + n.FromEndMember.Name + ">" + n.ToEndMember.Name)));
            }

            // Each association becomes its full name, then " fk" when the XML has a
            // ReferentialConstraint or the type is a foreign key association, then one "
            // Role:Multiplicity:Type" per end; two ends give a string like ns.A fk X:One:ns.X
            // Y:Many:ns.Y. On the class side the end's type is a reference, so its element type is
            // mapped back to a class and named with EdmName.
            Assert.Equal(
                Sorted(schema.Elements(Edm + "Association").Select(a => ns + a.Attribute("Name").Value + (a.Element(Edm + "ReferentialConstraint") != null ? " fk" : "") + string.Concat(
                    a.Elements(Edm + "End").Select(e => " " + e.Attribute("Role").Value + ":" + Multiplicities[e.Attribute("Multiplicity").Value] + ":" + e.Attribute("Type").Value)))),
                Sorted(classes.GetItems<AssociationType>().Select(a => a.NamespaceName + "." + a.Name + (a.IsForeignKey ? " fk" : "") + string.Concat(
                    a.AssociationEndMembers.Select(e => " " + e.Name + ":" + e.RelationshipMultiplicity + ":" + EdmName(classes.GetClrType((StructuralType)((RefType)e.TypeUsage.EdmType).ElementType)))))));

            var container = schema.Element(Edm + "EntityContainer");
            Assert.Equal("dbEntities", container.Attribute("Name").Value);
            // Every ObjectSet property of dbEntities must match one EntitySet by name and entity
            // type, and no set may be left over on either side.
            Assert.Equal(
                Sorted(container.Elements(Edm + "EntitySet").Select(s => s.Attribute("Name").Value + ":" + s.Attribute("EntityType").Value)),
                Sorted(typeof(dbEntities).GetProperties().Where(p => p.PropertyType.IsGenericType && p.PropertyType.GetGenericTypeDefinition() == typeof(ObjectSet<>))
                    .Select(p => p.Name + ":" + EdmName(p.PropertyType.GetGenericArguments()[0]))));
        }

        [Fact]
        public void UpdateListCacheNamesTheInstalledParts()
        {
            string folder = AppDomain.CurrentDomain.BaseDirectory;
            List<FileInformation> parts;
            // The file name here equals the default of the UpdateListCache setting.
            using (var stream = File.OpenRead(Path.Combine(folder, "UpdateList.xml")))
            {
                parts = (List<FileInformation>)new XmlSerializer(typeof(List<FileInformation>)).Deserialize(stream);
            }

            Assert.Contains(parts, p => p.Name == "EvveLia.exe");
            // Each listed part must exist in the same folder, carry a version and have a download
            // address starting with http, which https also satisfies.
            Assert.All(parts, p =>
            {
                Assert.True(File.Exists(Path.Combine(folder, p.Name)), p.Name);
                Assert.False(string.IsNullOrEmpty(p.Version));
                Assert.StartsWith("http", p.Url);
            });
        }
    }
}
