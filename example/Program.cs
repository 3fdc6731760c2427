// Saves scheduling data through ScheduleViewDomainContext and reads it back, as the application
// that hosts this library would. The data service is the in-memory stand-in in stubs/Service.
using System;
using System.Collections.Generic;
using System.Linq;
using ScheduleView_EF_SL;
using ScheduleView_EF_SL.Web.AppData;
using ScheduleView_EF_SL.Web.Service;

// Constructing a WebContext makes it WebContext.Current, so this prints True.
var webContext = new WebContext();
Console.WriteLine($"WebContext.Current is the application's: {WebContext.Current == webContext}");

var monday = new DateTime(2026, 12, 14);
var context = new ScheduleViewDomainContext();
var room = new SqlResourceType { SqlResourceTypeId = 1, Name = "Room" };
context.SqlResourceTypes.Add(room);
// Red and blue are never added to SqlResources. Setting SqlResourceType to a type the context
// already tracks is what puts them there.
var red = new SqlResource { SqlResourceId = 1, ResourceName = "Red", DisplayName = "Red room", SqlResourceType = room };
var blue = new SqlResource { SqlResourceId = 2, ResourceName = "Blue", DisplayName = "Blue room", SqlResourceType = room };
context.Categories.Add(new Category { CategoryId = 1 });
context.TimeMarkers.Add(new TimeMarker { TimeMarkerId = 1 });
var standup = new SqlAppointment { SqlAppointmentId = 1, Start = monday.AddHours(9), End = monday.AddHours(9.25) };
var review = new SqlAppointment { SqlAppointmentId = 2, Start = monday.AddHours(14), End = monday.AddHours(15) };
var planning = new SqlAppointment { SqlAppointmentId = 3, Start = monday.AddDays(1).AddHours(10), End = monday.AddDays(1).AddHours(12) };
context.SqlAppointments.Add(standup);
context.SqlAppointments.Add(review);
context.SqlAppointments.Add(planning);
var moved = new SqlExceptionAppointment { ExceptionId = 1 };
context.SqlExceptionAppointments.Add(moved);
context.SqlExceptionOccurrences.Add(new SqlExceptionOccurrence { SqlExceptionOccurrenceId = 1 });
// Each link, made from either side, adds a join row to the context. That gives four appointment
// links and one exception link here.
red.SqlAppointments.Add(standup);
red.SqlAppointments.Add(review);
planning.SqlResources.Add(red);
planning.SqlResources.Add(blue);
blue.SqlExceptionAppointments.Add(moved);
// The service keeps saved rows in static tables, so the fresh contexts in LoadAndPrint read them
// back.
context.SubmitChanges();

ScheduleViewDomainContext second = LoadAndPrint("Saved");
SqlResource secondRed = second.SqlResources.Single(r => r.SqlResourceId == 1);
// This deletes only the Red-to-review join row. Appointment 2 itself stays, so the appointment
// link count drops from four to three.
secondRed.SqlAppointments.Remove(second.SqlAppointments.Single(a => a.SqlAppointmentId == 2));
// The name belongs to the shared Room type, so Blue reports Meeting room too.
secondRed.ResourceType = "Meeting room";
second.SubmitChanges();
LoadAndPrint("After unlinking appointment 2 from Red and renaming the type");

ScheduleViewDomainContext LoadAndPrint(string title)
{
    var loaded = new ScheduleViewDomainContext();
    loaded.Load(loaded.GetCategoriesQuery());
    loaded.Load(loaded.GetSqlAppointmentsQuery());
    loaded.Load(loaded.GetSqlExceptionAppointmentsQuery());
    loaded.Load(loaded.GetSqlExceptionOccurrencesQuery());
    loaded.Load(loaded.GetSqlResourcesQuery());
    loaded.Load(loaded.GetSqlResourceTypesQuery());
    loaded.Load(loaded.GetTimeMarkersQuery());
    // This finds overlap with [Monday 00:00, Tuesday 00:00). Appointments 1 and 2 match; planning
    // starts Tuesday 10:00 and does not.
    IEnumerable<SqlAppointment> onMonday = loaded.Load(loaded.GetSqlAppointmentsByRangeQuery(monday, monday.AddDays(1))).Entities;

    Console.WriteLine();
    Console.WriteLine($"{title}:");
    Console.WriteLine($"  resource types {loaded.SqlResourceTypes.Count}, resources {loaded.SqlResources.Count}, appointments {loaded.SqlAppointments.Count}, " +
        $"appointment links {loaded.SqlAppointmentResourcess.Count}, exception appointments {loaded.SqlExceptionAppointments.Count}, " +
        $"exception links {loaded.SqlExceptionResourcess.Count}, exception occurrences {loaded.SqlExceptionOccurrences.Count}, " +
        $"categories {loaded.Categories.Count}, time markers {loaded.TimeMarkers.Count}");
    foreach (SqlResource resource in loaded.SqlResources)
    {
        Console.WriteLine($"  {resource} ({resource.ResourceType}): appointments [{string.Join(", ", resource.SqlAppointments.Select(Describe))}], " +
            $"exceptions [{string.Join(", ", resource.SqlExceptionAppointments.Select(e => "#" + e.ExceptionId))}]");
    }
    Console.WriteLine($"  on {monday:yyyy-MM-dd}: {string.Join(", ", onMonday.Select(Describe))}");
    return loaded;
}

static string Describe(SqlAppointment appointment)
{
    return $"#{appointment.SqlAppointmentId} {appointment.Start:MM-dd HH:mm}-{appointment.End:HH:mm}";
}
