/*
 * These xUnit tests exercise Teacher_S, DMbase and the program in the assembly named Test against
 * the SQLite database. Database tests save records under fresh GUIDs, and Listed narrows the full
 * listing to those IDs, so rows left by other tests or by the program never reach an assertion.
 * X64Fact skips the database tests on other architectures, while the reflection test on
 * GetEligibleProperties runs on any architecture.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using DM;
using Factory;
using Model.A;
using Service;
using Xunit;

namespace Tests
{
    // System.Data.SQLite ships its engine for x64 only.
    public sealed class X64FactAttribute : FactAttribute
    {
        public X64FactAttribute()
        {
            // Setting Skip makes xUnit report the test as skipped instead of running it.
            if (RuntimeInformation.ProcessArchitecture != Architecture.X64)
                Skip = "the SQLite engine of System.Data.SQLite exists for x64 only";
        }
    }

    public class Tests
    {
        static (Teacher, Contact) Pair(string email, Guid? teacherID = null)
        {
            var t = new Teacher { ID = Guid.NewGuid(), UserName = "u" + email };
            return (t, new Contact { ID = Guid.NewGuid(), TeacherID = teacherID ?? t.ID, Email = email, CreateTime = DateTime.Now });
        }

        static readonly Assembly Program = Assembly.Load("Test");

        /// <summary>
        /// The result of FindAllTeacher is cast to IList&lt;Teacher&gt; and then filtered to the
        /// given IDs.
        /// </summary>
        static List<Teacher> Listed(params Guid[] ids) =>
            ((IList<Teacher>)new Teacher_S().FindAllTeacher()).Where(t => ids.Contains(t.ID)).ToList();

        [X64Fact]
        public void ProgramListsTheModelAndSavesTheSampleTeacher()
        {
            var output = new StringWriter();
            Console.SetOut(output);
            // One empty input line is available for the program to read.
            Console.SetIn(new StringReader(Environment.NewLine));
            Program.EntryPoint.Invoke(null, new object[] { new string[0] });

            // Each property path is expected on its own line, the five Teacher paths before the
            // five Contact paths; Trim drops the final line break.
            Assert.Equal("Model.ID Model.UserName Model.Pwd Model.FirstName Model.LastName "
                + "Model.ID Model.TeacherID Model.Phone Model.Email Model.CreateTime",
                output.ToString().Trim().Replace('\n', ' '));
            Assert.Contains((IList<Teacher>)new Teacher_S().FindAllTeacher(),
                t => t.UserName == "tuser" && t.Contact.Email == "a@a.c");
        }

        [X64Fact]
        public void FindAllTeacherJoinsContactsByEmailDescending()
        {
            var service = new Teacher_S();
            var (a, ac) = Pair("a@x.y");
            var (b, bc) = Pair("b@x.y");
            var (lone, _) = Pair("c@x.y");
            // The orphan contact belongs to a different teacher, so the join leaves lone out of
            // the listing.
            var (_, orphan) = Pair("d@x.y", Guid.NewGuid());
            Assert.True(service.AddTeacher(a, ac));
            Assert.True(service.AddTeacher(b, bc));
            Assert.True(service.AddTeacher(lone, orphan));

            var listed = Listed(a.ID, b.ID, lone.ID);
            Assert.Equal(new[] { b.ID, a.ID }, listed.Select(t => t.ID));
            Assert.Equal(new[] { "b@x.y", "a@x.y" }, listed.Select(t => t.Contact.Email));
        }

        [X64Fact]
        public void AddTeacherTwiceFailsTheSecondTime()
        {
            var service = new Teacher_S();
            var (t, c) = Pair("twice@x.y");
            Assert.True(service.AddTeacher(t, c));
            // Saving the same IDs again is expected to return false and leave a single stored row.
            Assert.False(service.AddTeacher(t, c));
            Assert.Single(Listed(t.ID));
        }

        [X64Fact]
        public void DeleteTeacherRemovesTheRecordsOnce()
        {
            var service = new Teacher_S();
            var (t, c) = Pair("delete@x.y");
            Assert.True(service.AddTeacher(t, c));
            Assert.True(service.DeleteTeacher(t, c));
            Assert.Empty(Listed(t.ID));
            // Once the records are gone, a second delete returns false.
            Assert.False(service.DeleteTeacher(t, c));
        }

        [X64Fact]
        public void FindOneReturnsTheMatchOrNull()
        {
            var (t, c) = Pair("one@x.y");
            Assert.True(new Teacher_S().AddTeacher(t, c));
            var dm = new DMbase(ContextFactory.GetContext());
            Assert.Equal("uone@x.y", dm.FindOne(new Teacher(), x => x.ID == t.ID).UserName);
            // No teacher is expected to have an ID of Guid.Empty, so FindOne returns null.
            Assert.Null(dm.FindOne(new Teacher(), x => x.ID == Guid.Empty));
        }

        [Fact]
        public void EligiblePropertiesUnwrapNullableAndWalkIntoOtherTypes()
        {
            var walk = Program.GetType("Test.Program").GetMethod("GetEligibleProperties", BindingFlags.NonPublic | BindingFlags.Static);
            var list = (System.Collections.IEnumerable)walk.Invoke(null, new object[] { typeof(Sample) });
            var names = list.Cast<object>().Select(p => (string)p.GetType().GetProperty("ValueExpression").GetValue(p));
            // Age is listed despite being int?, Owner is replaced by its Email property, and the
            // order follows declaration.
            Assert.Equal(new[] { "Model.Age", "Model.Email", "Model.Created" }, names);
        }

        class Sample
        {
            public int? Age { get; set; }
            public Owner Owner { get; set; }
            public DateTimeOffset Created { get; set; }
        }

        class Owner
        {
            public string Email { get; set; }
        }
    }
}
