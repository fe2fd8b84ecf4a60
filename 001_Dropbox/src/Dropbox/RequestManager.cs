/*
 * Runs Dropbox requests with retries, so that when several threads fail at once only one shows the
 * retry prompt. The first failing thread becomes the master under ThreadLock and asks the user.
 * The others wait on the lock, then skip the prompt and reuse the master's answer from
 * _shouldRetry. Reset clears this shared state, and DoRequest clears the master id once the
 * master's call returns, whether it succeeded or not.
 */
using System;
using System.Net.Http;
using System.Threading;
using System.Windows;
using OutputUtils;
using TechSmith.WPF;

namespace Dropbox
{
    static class RequestManager
    {
        private static int _masterThreadId = -1;
        private static readonly object ThreadLock = new object();
        private const int MaxRetries = 4;
        private static bool _shouldRetry;

        public static void Reset()
        {
            _masterThreadId = -1;
            _shouldRetry = false;
        }

        public static bool DoRequest(Action request)
        {
            var requestSucceeded = ExecuteRequest(request);

            // Reset the master thread id when the thread that originally caused the failure finally succeeds.
            if (_masterThreadId == Thread.CurrentThread.ManagedThreadId)
                _masterThreadId = -1;

            return requestSucceeded;
        }

        private static bool ExecuteRequest(Action request)
        {
            // Allows up to four attempts. Dropbox API errors, and exceptions for which
            // MeetsCriteria finds a generic type, fail at once without a prompt; HTTP errors back
            // off; any other error goes straight to the prompt.
            for (var i = 0; i < MaxRetries; i++)
            {
                var maxRetriesExceeded = i == MaxRetries - 1;
                try
                {
                    request();
                    return true;
                }
                catch (Exception e)
                {
                    if (e.IsType<Api.DropboxException>() ||
                        e.MeetsCriteria(x => x.GetType().IsGenericType))
                    {
                        return false;
                    }

                    if (e.IsType<HttpRequestException>())
                    {
                        // Waits 2^i seconds plus up to one more: 1–2 s after the first attempt,
                        // then 2–3 s, 4–5 s, and 8–9 s after the fourth, before the prompt.
                        Thread.Sleep(((int) Math.Pow(2, i) * 1000) + new Random().Next(1001));
                    }
                    else
                    {
                        maxRetriesExceeded = true;
                    }
                }

                if (maxRetriesExceeded)
                {
                    ShowOrWaitForErrorMessageBox();
                    // Setting i to 0 lets the loop increment bring it to 1, so a retry gives three
                    // more attempts, i = 1 to 3, before prompting again.
                    if (_shouldRetry)
                        i = 0;
                    else
                        return false;
                }
            }

            return false;
        }

        private static void ShowOrWaitForErrorMessageBox()
        {
            lock (ThreadLock)
            {
                if (_masterThreadId == -1 || _masterThreadId == Thread.CurrentThread.ManagedThreadId)
                {
                    _masterThreadId = Thread.CurrentThread.ManagedThreadId;
                    // With no settings window open there is no one to ask, so no retry happens.
                    // Whenever no retry is chosen, the settings window is closed.
                    if (DropboxOutput.HasOpenWindow())
                    {
                        Application.Current.Dispatcher.Invoke(() =>
                        {
                            _shouldRetry =
                                ErrorMessageBox.ShowMessageBox(Properties.Resources.ErrorFormTitleCommunicating,
                                    Properties.Resources.ErrorDropboxCommunicatingHeader,
                                    Properties.Resources.ErrorDropboxCommunicatingBody,
                                    Properties.Resources.ButtonTextRetry) ==
                                ReturnType.ClickedButton1;
                        });
                    }
                    else
                        _shouldRetry = false;

                    if (!_shouldRetry)
                        DropboxOutput.CloseAllWindows();
                }
            }
        }
    }
}
