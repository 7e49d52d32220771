using Xunit;

namespace EVSAVEL.Tests
{
    public class RegistrationTests : AppTest
    {
        [Fact]
        public void StartShowsTheRegistrationForm()
        {
            var screen = Device.Screen();
            foreach (var view in new[] { "cloudname EditText", "clientid EditText", "txtmobile EditText", "txtemail EditText", "btnregister Button \"REGISTER\"", "demo Button \"DEMO\"" })
                Assert.Contains(view, screen);
        }
    }
}
