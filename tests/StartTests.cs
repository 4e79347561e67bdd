/*
 * Starts the phone app and checks what it sets up: the client string environment, a button style
 * built on the shared one, a home tab titled from the strings, and a login page shown modally. A
 * second test checks that the Android resource classes initialize without throwing.
 */
using System.Linq;
using System.Runtime.CompilerServices;
using GalaSoft.MvvmLight.Ioc;
using MELNOVIK.Services;
using MELNOVIK.Views;
using MELTEDOR.Views;
using Xamarin.Forms;
using Xunit;

// The app and the stand-in host share static state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BrivaNor.Tests
{
    public class StartTests
    {
        [Fact]
        public void StartShowsHomeAndLoginWithTheClientsStringsAndTheme()
        {
            var app = Phone.Start();

            var strings = SimpleIoc.Default.GetInstance<StringService>();
            Assert.Equal("MOBILE_LANREFEN", strings.StringStoreEnvironment);
            // The client button style must inherit from the very same PrimaryButton style
            // instance, not just an equal one.
            Assert.Same(app.Resources["PrimaryButton"], ((Style)app.Resources["MGMprimaryButton"]).BasedOn);
            var main = Assert.IsType<MainPage>(app.MainPage);
            Assert.Equal(strings["HomePageTitle"], main.CurrentPage.Title);
            // Single throws unless exactly one modal page is open.
            Assert.IsType<LoginPage>(main.Navigation.ModalStack.Single());
        }

        [Fact]
        public void AndroidHeadResourceClassesInitialize()
        {
            // This forces each type's static initializer to run, and the test fails if either one
            // throws.
            RuntimeHelpers.RunClassConstructor(typeof(Droid.Resource).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Droid.Resource.Style).TypeHandle);
        }
    }
}
