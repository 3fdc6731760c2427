/*
 * Tests the domain context's save-and-load round trip. Each test saves rows through one context
 * with SubmitChanges and reads them back through a fresh context, so a test passes only if the
 * data outlived the context that wrote it. LoadAll fills a new context from all seven set queries.
 * The range test instead loads only the result of the range query. Key blocks of 101, 201 to 205
 * and 301 to 302 keep the tests from counting each other's rows.
 */
using System;
using System.Linq;
using ScheduleView_EF_SL.Web.AppData;
using ScheduleView_EF_SL.Web.Service;
using Xunit;

namespace ScheduleView_EF_SL.Tests
{
    /// <summary>
    /// Through the service stand-in, whose rows live for the test run: each test has keys of its own.
    /// </summary>
    public class ServiceTests
    {
        /// <summary>
        /// Returns a new context with every set loaded. The asserts read these sets right after the
        /// call, so they count on each Load having filled its set by the time it returns.
        /// </summary>
        private static ScheduleViewDomainContext LoadAll()
        {
            var context = new ScheduleViewDomainContext();
            context.Load(context.GetCategoriesQuery());
            context.Load(context.GetSqlAppointmentsQuery());
            context.Load(context.GetSqlExceptionAppointmentsQuery());
            context.Load(context.GetSqlExceptionOccurrencesQuery());
            context.Load(context.GetSqlResourcesQuery());
            context.Load(context.GetSqlResourceTypesQuery());
            context.Load(context.GetTimeMarkersQuery());
            return context;
        }

        [Fact]
        public void SavedRowsOfEveryTypeComeBackInANewContext()
        {
            var context = new ScheduleViewDomainContext();
            var type = new SqlResourceType { SqlResourceTypeId = 101, Name = "Room" };
            context.SqlResourceTypes.Add(type);
            // The resource is never added to a set itself. It is reached through its type and,
            // below, through its links, and the assert on SqlResourceTypeId expects the navigation
            // property to produce the key.
            var resource = new SqlResource { SqlResourceId = 101, ResourceName = "R101", DisplayName = "Room 101", SqlResourceType = type };
            var appointment = new SqlAppointment { SqlAppointmentId = 101, Start = new DateTime(2030, 1, 1, 9, 0, 0), End = new DateTime(2030, 1, 1, 10, 0, 0) };
            var exception = new SqlExceptionAppointment { ExceptionId = 101 };
            context.SqlAppointments.Add(appointment);
            context.SqlExceptionAppointments.Add(exception);
            context.Categories.Add(new Category { CategoryId = 101 });
            context.TimeMarkers.Add(new TimeMarker { TimeMarkerId = 101 });
            context.SqlExceptionOccurrences.Add(new SqlExceptionOccurrence { SqlExceptionOccurrenceId = 101 });
            // Filling the resource's collections should produce the link rows checked at the end
            // in SqlAppointmentResourcess and SqlExceptionResourcess.
            resource.SqlAppointments.Add(appointment);
            resource.SqlExceptionAppointments.Add(exception);

            context.SubmitChanges();
            ScheduleViewDomainContext loaded = LoadAll();

            Assert.Single(loaded.Categories, c => c.CategoryId == 101);
            Assert.Single(loaded.TimeMarkers, m => m.TimeMarkerId == 101);
            Assert.Single(loaded.SqlExceptionOccurrences, o => o.SqlExceptionOccurrenceId == 101);
            Assert.Single(loaded.SqlExceptionAppointments, e => e.ExceptionId == 101);
            Assert.Single(loaded.SqlResourceTypes, t => t.SqlResourceTypeId == 101 && t.Name == "Room");
            Assert.Single(loaded.SqlResources, r => r.SqlResourceId == 101 && r.ResourceName == "R101" && r.DisplayName == "Room 101" && r.SqlResourceTypeId == 101);
            Assert.Single(loaded.SqlAppointments, a => a.SqlAppointmentId == 101 && a.Start == appointment.Start && a.End == appointment.End);
            Assert.Single(loaded.SqlAppointmentResourcess, r => r.SqlAppointmentId == 101 && r.SqlResourceId == 101);
            Assert.Single(loaded.SqlExceptionResourcess, r => r.SqlExceptionAppointmentId == 101 && r.SqlResourceId == 101);
        }

        [Fact]
        public void RangeQueryReturnsTheAppointmentsThatOverlapTheRange()
        {
            var context = new ScheduleViewDomainContext();
            var day = new DateTime(2031, 5, 2);
            // The range is midnight to the next midnight. 201 ends at 10:00 the day before, so it
            // is out. 202 falls inside the range, and 203 crosses the start, so both are in.
            context.SqlAppointments.Add(new SqlAppointment { SqlAppointmentId = 201, Start = day.AddHours(-15), End = day.AddHours(-14) });
            context.SqlAppointments.Add(new SqlAppointment { SqlAppointmentId = 202, Start = day.AddHours(9), End = day.AddHours(10) });
            context.SqlAppointments.Add(new SqlAppointment { SqlAppointmentId = 203, Start = day.AddHours(-1), End = day.AddHours(1) });
            // 204 ends exactly at the range start and 205 starts exactly at its end. Both are
            // expected to be left out, so touching a boundary does not count as overlap.
            context.SqlAppointments.Add(new SqlAppointment { SqlAppointmentId = 204, Start = day.AddHours(-1), End = day });
            context.SqlAppointments.Add(new SqlAppointment { SqlAppointmentId = 205, Start = day.AddDays(1), End = day.AddDays(1).AddHours(1) });
            context.SubmitChanges();

            var loaded = new ScheduleViewDomainContext();
            var found = loaded.Load(loaded.GetSqlAppointmentsByRangeQuery(day, day.AddDays(1))).Entities;

            // The ids are sorted before comparing, so the test does not depend on the order the
            // query returns.
            Assert.Equal(new[] { 202, 203 }, found.Select(a => a.SqlAppointmentId).OrderBy(id => id));
        }

        [Fact]
        public void LinksAndRenamesSavedInOneContextAreSeenInTheNext()
        {
            var context = new ScheduleViewDomainContext();
            var type = new SqlResourceType { SqlResourceTypeId = 301, Name = "Room" };
            context.SqlResourceTypes.Add(type);
            var first = new SqlResource { SqlResourceId = 301, SqlResourceType = type };
            var second = new SqlResource { SqlResourceId = 302, SqlResourceType = type };
            var appointment = new SqlAppointment { SqlAppointmentId = 301 };
            context.SqlAppointments.Add(appointment);
            // The two resources are linked from opposite sides, through the resource's collection
            // and through the appointment's, and both links are expected to be saved alike.
            first.SqlAppointments.Add(appointment);
            appointment.SqlResources.Add(second);
            context.SubmitChanges();

            ScheduleViewDomainContext loaded = LoadAll();
            SqlResource loadedFirst = loaded.SqlResources.Single(r => r.SqlResourceId == 301);
            SqlAppointment loadedAppointment = loaded.SqlAppointments.Single(a => a.SqlAppointmentId == 301);
            // Assert.Same checks that the appointment reached through the resource is the same
            // instance as the one in the context's own set, not a second copy.
            Assert.Same(loadedAppointment, Assert.Single(loadedFirst.SqlAppointments));
            loadedFirst.SqlAppointments.Remove(loadedAppointment);
            // This changes the type name through the first resource only. The final assert expects
            // it on the second resource, which only shares type 301 with it.
            loadedFirst.ResourceType = "Hall";
            loaded.SubmitChanges();

            ScheduleViewDomainContext reloaded = LoadAll();
            // Removing the link from one side drops only that pair. The second resource keeps its
            // link to 301.
            Assert.Empty(reloaded.SqlResources.Single(r => r.SqlResourceId == 301).SqlAppointments);
            SqlResource reloadedSecond = reloaded.SqlResources.Single(r => r.SqlResourceId == 302);
            Assert.Equal(301, Assert.Single(reloadedSecond.SqlAppointments).SqlAppointmentId);
            Assert.Equal("Hall", reloadedSecond.ResourceType);
        }
    }
}
