/*
 * Reflects over a teacher model from the factory and prints a "Model.<Name>" expression for each
 * bindable public property found by walking its type graph. It then builds a teacher and a linked
 * contact, inserts both through a DMbase over a factory context, and commits.
 * GetEligibleProperties flattens the graph by recursing into any property whose type is not
 * bindable, and GetModelProperty fills the descriptor for one property.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using DBaccess.A;
using Factory;
using DM;

namespace Test
{
    class Program
    {
        /// <summary>
        /// IsPrimitive is false for these types, so without this list a string or DateTime property
        /// would be recursed into instead of listed.
        /// </summary>
        private static Type[] bindableNonPrimitiveTypes = new[] {   typeof(string),typeof(decimal),typeof(Guid),typeof(DateTime),
                                                                    typeof(DateTimeOffset),typeof(TimeSpan)};
        class ModelProperty
        {
            public string Name { get; set; }
            public string ValueExpression { get; set; }
            public Type UnderlyingType { get; set; }
            public bool IsPrimaryKey { get; set; }
            public bool IsReadOnly { get; set; }
        }
        static void Main(string[] args)
        {
            var model = Factory.ModelFactory.GetTeacher();
            var type = model.GetType();
             
            var list = GetEligibleProperties(type);
            foreach (ModelProperty item in list)
            {
                Console.Write("{0}\n", item.ValueExpression);
            }
            Insert();
            Console.ReadLine();
        }
        /// <summary>
        /// Returns a ModelProperty with default values when the property lacks a getter, is an
        /// indexer, or is not bindable; GetEligibleProperties calls it only after that same test
        /// passes.
        /// </summary>
        private static ModelProperty GetModelProperty(PropertyInfo prop) {
            ModelProperty mp = new ModelProperty();
            // Unwraps Nullable<T>, so an int? property is judged as int and passes IsPrimitive.
            var underlyingType = Nullable.GetUnderlyingType(prop.PropertyType) ?? prop.PropertyType;
            if (prop.GetGetMethod() != null
                        && prop.GetIndexParameters().Length == 0
                        && IsBindableType(underlyingType)) {
                    mp.Name = prop.Name;
                    mp.ValueExpression = "Model." + prop.Name;
                    mp.UnderlyingType = underlyingType;
                    // A key by Entity Framework's convention: ID, or the class name followed by ID.
                    mp.IsPrimaryKey = string.Equals(prop.Name, "ID", StringComparison.OrdinalIgnoreCase)
                        || string.Equals(prop.Name, prop.DeclaringType.Name + "ID", StringComparison.OrdinalIgnoreCase);
                    // A property with no public setter is marked read-only.
                    mp.IsReadOnly = prop.GetSetMethod() == null;
                }
            return mp;
        }
        /// <summary>
        /// Nested properties are not prefixed with their parent's name, so a string Phone inside a
        /// non-bindable property still yields "Model.Phone", and two nested types can produce the
        /// same entry.
        /// </summary>
        private static List<ModelProperty> GetEligibleProperties(Type type) {
            List<ModelProperty> eligibleProperties = new List<ModelProperty>();
            PropertyInfo[] props = type.GetProperties(BindingFlags.Instance | BindingFlags.Public);
            for (int i = 0; i < props.Length; i++) {
                PropertyInfo prop = props[i];
                var underlyingType = Nullable.GetUnderlyingType(prop.PropertyType) ?? prop.PropertyType;
                if (prop.GetGetMethod() != null 
                    && prop.GetIndexParameters().Length == 0 
                    && IsBindableType(underlyingType)) {
                    eligibleProperties.Add(GetModelProperty(prop));
                }
                else {
                    // Recursion uses the declared type, not the Nullable-unwrapped one.
                    var list = GetEligibleProperties(prop.PropertyType);
                    foreach (ModelProperty item in list){
                        eligibleProperties.Add(item);
                    }
                }
            }
            return eligibleProperties;
        }
        private static bool IsBindableType(Type type) {
            return type.IsPrimitive ||  bindableNonPrimitiveTypes.Contains(type);
        }

        private static void Insert() {
            using DBaccess.A.Context context = Factory.ContextFactory.GetContext();
           
            Model.A.Teacher tea = Factory.ModelFactory.GetTeacher();
            tea.ID = Guid.NewGuid();
            tea.Pwd = "111";
            tea.UserName = "tuser";
            tea.FirstName = "J";
            tea.LastName = "W";

            Model.A.Contact con = Factory.ModelFactory.GetContact();
            con.ID = Guid.NewGuid();
            // The teacher's ID is assigned first so the contact can reference it.
            con.TeacherID = tea.ID;
            con.Phone = "asd";
            con.Email = "a@a.c";
            con.CreateTime = DateTime.Now;

            DM.DMbase dm = new DM.DMbase(context);
            dm.Insert(tea);
            dm.Insert(con);
            dm.Commit();
        } 
       
    }
}
