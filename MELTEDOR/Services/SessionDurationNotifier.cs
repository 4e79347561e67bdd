/*
 * Shows a toast every 30 minutes while logged in, telling the user how long the session has
 * lasted. Messenger subscriptions drive a small state machine. Login starts the clock and a timer
 * loop, suspension cancels the loop, and a valid resume restarts it, toasting at once if the due
 * time passed meanwhile. Logout cancels the loop and clears everything. Run's loop owns
 * _cancelTokenSource while it runs; the handlers cancel through that field, and a non-null value
 * marks a loop still alive.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Ioc;
using Xamarin.Forms;
using MELNOVIK.Platform;
using MELNOVIK.Services;
using MELNOVIK.ServiceModel.Account;

namespace MELTEDOR.Services
{
    public class SessionDurationNotifier
    {
        private const string Tag = "SessionDurationNotifier";
        /// <summary>
        /// This sets the interval between toasts and the offset of the first toast from login.
        /// </summary>
        private const int FrequencyMinutes = 30;
        private readonly ILogger _logger;

        private enum State
        {
            LoggedOut,
            LoggedIn,
            Suspended
        }

        /// <summary>
        /// Suspend is honoured only from LoggedIn and resume only from Suspended; logout is
        /// accepted from any state.
        /// </summary>
        private State _state;

        private CancellationTokenSource _cancelTokenSource;
        private DateTime? _currentSessionStarted;
        /// <summary>
        /// Absolute due time of the next toast; each toast moves it 30 minutes on. Example: a login
        /// at 10:00 is first due at 10:30, then at 11:00.
        /// </summary>
        private DateTime? _nextNotificationDue;

        public SessionDurationNotifier()
        {
            _logger = SimpleIoc.Default.GetInstance<ILogger>();
            _state = State.LoggedOut;
            Messaging.Subscribe<LoginResp>(this, MessageType.LoggedIn, OnLoggedIn);
            Messaging.Subscribe(this, MessageType.AppSuspended, OnAppSuspended);
            Messaging.Subscribe(this, MessageType.PostResumeSessionValid, OnPostResumeSessionValid);
            Messaging.Subscribe(this, MessageType.LoggedOut, OnLoggedOut);
        }

        private async void OnLoggedIn(object sender, LoginResp args)
        {
            _logger.Debug(Tag, "OnLoggedIn");

            // shouldn't happen, but just in case
            if (_cancelTokenSource != null)
            {
                _logger.Warn(Tag, "OnLoggedIn called, but cancelTokenSource is non-null. This shouldn't happen.");
                return;
            }

            _state = State.LoggedIn;

            _currentSessionStarted = DateTime.Now;
            _nextNotificationDue = _currentSessionStarted.Value.AddMinutes(FrequencyMinutes);

            Run();
        }

        private async void Run()
        {
            bool canceled = false;
            CancellationTokenSource source;
            do
            {
                // Each pass creates a new token source and publishes it in the field, so the
                // handlers cancel the delay now being awaited.
                using (source = _cancelTokenSource = new CancellationTokenSource())
                {
                    try
                    {
                        // A due time already past waits zero.
                        var duration = _nextNotificationDue.Value - DateTime.Now;
                        if (duration < TimeSpan.Zero)
                        {
                            duration = TimeSpan.Zero;
                        }
                        _logger.Debug(Tag, $"Delaying for {duration}");
                        // Cancellation throws TaskCanceledException here, which ends the loop; a
                        // toast is sent only when the full delay elapses.
                        await Task.Delay(duration, source.Token);

                        SendNotification();
                    }
                    catch (TaskCanceledException)
                    {
                        canceled = true;
                    }
                }
            }
            while (!canceled);
            // Cleared so a later login can start a new loop, unless a newer loop holds it.
            if (_cancelTokenSource == source)
            {
                _cancelTokenSource = null;
            }
        }

        private void SendNotification()
        {
            // Elapsed time counts from login, not from the last resume. Example: 1:30 gives hours
            // "1" and minutes "30", so "1 hour, 30 minutes", and 0:45 gives "45 minutes".
            var sessionDuration = DateTime.Now - _currentSessionStarted.Value;

            // make a human-friendly string of hours and minutes
            string hours = sessionDuration.ToString("%h");
            string minutes = sessionDuration.ToString("%m");
            string durationSt = string.Empty;
            if (hours == "0")
            {
                durationSt = (minutes == "1") ? minutes + " minute" : minutes + " minutes";
            }
            else
            {
                durationSt = (hours == "1") ? hours + " hour" : hours + " hours";
                if (minutes != "0")
                {
                    durationSt += (minutes == "1") ? ", " + minutes + " minute" : ", " + minutes + " minutes";
                }
            }

            // Only on iOS does the message include the current clock time.
            string msg = (Device.RuntimePlatform == Device.iOS) ?  $"As of {DateTime.Now.ToShortTimeString()}, you have been logged in for {durationSt}." : $"You have been logged in for {durationSt}.";
            _logger.Debug(Tag, msg);
            SimpleIoc.Default.GetInstance<InteractionService>().Toast("Session Duration", msg);

            // The next toast is rescheduled from now, so a late toast shifts all later ones.
            _nextNotificationDue = DateTime.Now.AddMinutes(FrequencyMinutes);
        }

        private void OnAppSuspended(object sender)
        {
            _logger.Debug(Tag, "OnAppSuspended");
            if (_state != State.LoggedIn)
            {
                return;
            }

            // The running loop stops in its catch, and the field is cleared there rather than
            // here.
            _cancelTokenSource?.Cancel();
            _state = State.Suspended;
        }

        private void OnPostResumeSessionValid(object sender)
        {
            _logger.Debug(Tag, "OnPostResumeSessionValid");
            if (_state != State.Suspended)
            {
                return;
            }

            _state = State.LoggedIn;

            if (!_nextNotificationDue.HasValue)
            {
                _nextNotificationDue = DateTime.Now.AddMinutes(FrequencyMinutes);
            }

            // if we're past that time, notify now
            if (_nextNotificationDue.Value <= DateTime.Now)
            {
                // SendNotification also sets the next due time, so the restarted loop waits a full
                // interval.
                SendNotification();
            }

            // then re-start the timer loop
            Run();
        }

        private void OnLoggedOut(object sender)
        {
            _logger.Debug(Tag, "OnLoggedOut");
            _cancelTokenSource?.Cancel();
            _state = State.LoggedOut;

            // Cleared so the next login starts a fresh session clock.
            _currentSessionStarted = null;
            _nextNotificationDue = null;
        }
    }
}
