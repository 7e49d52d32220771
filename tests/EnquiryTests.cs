/*
 * Exercises the enquiry screens reached from the main menu. The Appointments helper logs in,
 * filters by staff, hospital and doctor, and returns the list that both tests start from. One test
 * fills and saves a new appointment and reads back every field it set. The other checks the four
 * listed rows and opens one of them for editing.
 */
using System;
using Xunit;

namespace EVSAVEL.Tests
{
    public class EnquiryTests : AppTest
    {
        /// <summary>
        /// Common start: log in, open enquiry, choose staff 2, hospital 1 and doctor 3, then View;
        /// it returns the appointment list screen.
        /// </summary>
        string Appointments()
        {
            Login();
            Run("click btnenquiry", "select staff 2", "select hospital 1", "select doctor 3");
            return Run("click btnview");
        }

        [Fact]
        public void MainMenuLeadsToAFilledAppointmentForm()
        {
            Appointments();
            var followup = DateTime.Today.AddDays(40);
            Run("click button1", "select sptype 2", "select spdepartment 1", "select hospital 3", "select doctor 1", "select spstatus 2");
            // A date before today cannot be picked: the picker stops at today.
            Run("click txtdate", "date " + DateTime.Today.AddDays(-3).ToString("yyyy-MM-dd"));
            // The follow-up date, 40 days ahead, is accepted and shown back in dd-MMM-yyyy form:
            // two-digit day, three-letter month, four-digit year.
            var screen = Run("click txtFollowupdate", "date " + followup.ToString("yyyy-MM-dd"), "click saveAppointment");
            Assert.Contains("txtdate EditText \"" + DateTime.Today.ToString("dd-MMM-yyyy") + "\"", screen);
            Assert.Contains("txtFollowupdate EditText \"" + followup.ToString("dd-MMM-yyyy") + "\"", screen);
            foreach (var part in new[] { "sptype Spinner selected 2", "spdepartment Spinner selected 1", "hospital Spinner selected 3", "doctor Spinner selected 1", "spstatus Spinner selected 2", "toast: Saved" })
                Assert.Contains(part, screen);
            // A new appointment form has no expected-date section, whereas opening an existing row
            // shows one.
            Assert.DoesNotContain("layoutexpecteddate", screen);
        }

        [Fact]
        public void AppointmentListShowsFourAndARowOpensTheEditForm()
        {
            var screen = Appointments();
            Assert.Contains("4 rows", screen);
            foreach (var row in new[] { "0: APPOINTMENT1 | MANAGEMENT | WARM", "1: APPOINTMENT2 | HOSPITAL | COLD", "2: APPOINTMENT3 | MANAGEMENT | HOT", "3: APPOINTMENT4 | HOSPITAL | COLD" })
                Assert.Contains(row, screen);
            // Row 2 is APPOINTMENT3. Opening it gives the edit form, which includes the expected
            // date and expected order layouts.
            screen = Run("item app:list 2");
            Assert.Contains("(enquiryappointmentactivity)", screen);
            Assert.Contains("layoutexpecteddate LinearLayout", screen);
            Assert.Contains("layoutexpectedorder LinearLayout", screen);
        }
    }
}
