/*
 * Tests for the scheduling entities' links and resource rules. Linking a resource and an
 * appointment from either side must create one shared join row in the context, and unlinking must
 * remove it everywhere. Exception appointments use their own join rows, and a resource outside any
 * context must still keep its own collections in step. The resource tests cover the type name read
 * and written through the shared SqlResourceType, moving a resource between types, Equals and
 * ToString, the display-name length limit, and WebContext.Current.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using ScheduleView_EF_SL.Web.AppData;
using ScheduleView_EF_SL.Web.Service;
using Xunit;

namespace ScheduleView_EF_SL.Tests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so every test starts from a fresh context holding
    /// resource 1 and appointment 2, both added as new; that is why join rows below are expected to
    /// carry the keys (2, 1).
    /// </summary>
    public class LinkTests
    {
        private readonly ScheduleViewDomainContext context = new ScheduleViewDomainContext();
        private readonly SqlResource resource = new SqlResource { SqlResourceId = 1 };
        private readonly SqlAppointment appointment = new SqlAppointment { SqlAppointmentId = 2 };

        public LinkTests()
        {
            this.context.SqlResources.Add(this.resource);
            this.context.SqlAppointments.Add(this.appointment);
        }

        [Fact]
        public void ResourceSideAddsAndRemovesTheJoinRow()
        {
            var events = new List<string>();
            // The handlers record the appointment id of each event, so the last assertion can
            // check that exactly one add and then one remove were raised, in that order.
            this.resource.SqlAppointments.EntityAdded += (s, e) => events.Add("added " + e.Entity.SqlAppointmentId);
            this.resource.SqlAppointments.EntityRemoved += (s, e) => events.Add("removed " + e.Entity.SqlAppointmentId);

            this.resource.SqlAppointments.Add(this.appointment);

            // Adding through the resource's collection must put exactly one
            // SqlAppointmentResources row into the context; the tuple is compared as (appointment
            // id, resource id).
            SqlAppointmentResources row = Assert.Single(this.context.SqlAppointmentResourcess);
            Assert.Equal((2, 1), (row.SqlAppointmentId, row.SqlResourceId));
            // The appointment's join-row collection must hold that same instance, not a copy, so
            // both ends share one tracked row.
            Assert.Same(row, Assert.Single(this.appointment.SqlAppointmentResourcesToSqlResourceSet));
            Assert.Same(this.appointment, Assert.Single(this.resource.SqlAppointments));

            this.resource.SqlAppointments.Remove(this.appointment);

            // Removal must clear all three views: the context's set, the appointment's join rows
            // and the resource's appointments.
            Assert.Empty(this.context.SqlAppointmentResourcess);
            Assert.Empty(this.appointment.SqlAppointmentResourcesToSqlResourceSet);
            Assert.Empty(this.resource.SqlAppointments);
            Assert.Equal(new[] { "added 2", "removed 2" }, events);
        }

        [Fact]
        public void AppointmentSideAddsAndRemovesTheJoinRow()
        {
            // This is the same link made from the appointment's side, which must give the same (2,
            // 1) row and show the appointment on the resource.
            this.appointment.SqlResources.Add(this.resource);

            SqlAppointmentResources row = Assert.Single(this.context.SqlAppointmentResourcess);
            Assert.Equal((2, 1), (row.SqlAppointmentId, row.SqlResourceId));
            Assert.Same(this.appointment, Assert.Single(this.resource.SqlAppointments));

            this.appointment.SqlResources.Remove(this.resource);

            Assert.Empty(this.context.SqlAppointmentResourcess);
            Assert.Empty(this.resource.SqlAppointments);
        }

        [Fact]
        public void ExceptionAppointmentsLinkThroughTheirOwnJoinRows()
        {
            // Id 3 differs from appointment 2, so the row keys asserted below show which parent
            // the join row points at.
            var exception = new SqlExceptionAppointment { ExceptionId = 3 };
            this.context.SqlExceptionAppointments.Add(exception);

            this.resource.SqlExceptionAppointments.Add(exception);

            SqlExceptionResources row = Assert.Single(this.context.SqlExceptionResourcess);
            Assert.Equal((3, 1), (row.SqlExceptionAppointmentId, row.SqlResourceId));
            Assert.Same(this.resource, Assert.Single(exception.SqlResources));
            // An exception link must not also create an appointment join row.
            Assert.Empty(this.context.SqlAppointmentResourcess);

            this.resource.SqlExceptionAppointments.Remove(exception);

            Assert.Empty(this.context.SqlExceptionResourcess);
            Assert.Empty(exception.SqlResources);
        }

        [Fact]
        public void ResourceInNoContextDropsTheRowFromItsOwnCollection()
        {
            // Resource 4 is never added to the context; its own collection must still record the
            // link and then drop it, leaving no join row behind.
            var alone = new SqlResource { SqlResourceId = 4 };

            alone.SqlAppointments.Add(this.appointment);
            Assert.Same(this.appointment, Assert.Single(alone.SqlAppointments));

            alone.SqlAppointments.Remove(this.appointment);
            Assert.Empty(alone.SqlAppointments);
            Assert.Empty(alone.SqlAppointmentResourcesToSqlAppointmentSet);
        }
    }

    public class ResourceTests
    {
        [Fact]
        public void ResourceTypeIsTheSharedTypesName()
        {
            // Only the two types are added to the context; the later count of two resources shows
            // that pointing a resource at a tracked type brings the resource into the context as
            // well.
            var context = new ScheduleViewDomainContext();
            var room = new SqlResourceType { SqlResourceTypeId = 1, Name = "Room" };
            var person = new SqlResourceType { SqlResourceTypeId = 2, Name = "Person" };
            context.SqlResourceTypes.Add(room);
            context.SqlResourceTypes.Add(person);
            var first = new SqlResource { SqlResourceId = 1, SqlResourceType = room };
            var second = new SqlResource { SqlResourceId = 2, SqlResourceType = room };

            Assert.Equal("Room", first.ResourceType);
            // Both resources share the room type, so renaming through one of them is seen through
            // the other.
            first.ResourceType = "Hall";
            Assert.Equal("Hall", second.ResourceType);
            Assert.Equal(2, context.SqlResources.Count);

            // Moving first to person must set its foreign key to 2 and move it from room's
            // collection to person's.
            first.SqlResourceType = person;

            Assert.Equal(2, first.SqlResourceTypeId);
            Assert.Same(second, Assert.Single(room.SqlResources));
            Assert.Same(first, Assert.Single(person.SqlResources));

            int removals = 0;
            person.SqlResources.EntityRemoved += (s, e) => removals++;
            // Removing from the type's collection must clear the foreign key to null and raise
            // EntityRemoved exactly once.
            person.SqlResources.Remove(first);

            Assert.Null(first.SqlResourceTypeId);
            Assert.Empty(person.SqlResources);
            Assert.Equal(1, removals);
        }

        [Fact]
        public void EqualsComparesNameAndTypeAndToStringIsTheDisplayName()
        {
            var room = new SqlResourceType { SqlResourceTypeId = 1, Name = "Room" };
            var hall = new SqlResourceType { SqlResourceTypeId = 2, Name = "Hall" };
            var resource = new SqlResource { SqlResourceId = 1, ResourceName = "R1", DisplayName = "Room one", SqlResourceType = room };

            // Resources with the same ResourceName and type are equal even with different ids and
            // no display name; changing either the name or the type breaks equality.
            Assert.True(resource.Equals(new SqlResource { SqlResourceId = 2, ResourceName = "R1", SqlResourceType = room }));
            Assert.False(resource.Equals(new SqlResource { ResourceName = "R2", SqlResourceType = room }));
            Assert.False(resource.Equals(new SqlResource { ResourceName = "R1", SqlResourceType = hall }));
            Assert.Equal("Room one", resource.ToString());
        }

        [Fact]
        public void DisplayNameOverAHundredCharactersIsRefused()
        {
            var resource = new SqlResource { DisplayName = "Room one" };

            // 101 characters is one over the limit; the setter must throw before storing anything,
            // so the old name stays.
            Assert.Throws<ValidationException>(() => resource.DisplayName = new string('x', 101));
            Assert.Equal("Room one", resource.DisplayName);
        }

        [Fact]
        public void WebContextCurrentIsTheOneCreated()
        {
            var webContext = new WebContext();

            Assert.Same(webContext, WebContext.Current);
        }
    }
}
