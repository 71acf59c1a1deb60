using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading.Tasks;
using QuavaRel.ActionProtocol.BL;
using QuavaRel.ActionProtocol.BL.ResultItems;
using QuavaRel.ActionProtocol.Callback;
using QuavaRel.ActionProtocol.Protocol.MessagePackets;
using QuavaRel.ActionProtocol.Protocol.MessagePackets.VariableObjects;
using QuavaRel.DiagnosticApp.Core.ProfileManagers;
using QuavaRel.DiagnosticApp.Core.Services.Action;
using QuavaRel.MenuDisplay.iOS.Services.Action;
using Xunit;

namespace Enterprise.Tests.QuavaRel
{
    /// <summary>Action protocol (tabs Chart and Operation panel) through the app's ActionService.</summary>
    [Collection("QuavaRel")]
    public class ActionProtocolTests
    {
        private readonly QuavaRelFixture _fixture;

        public ActionProtocolTests(QuavaRelFixture fixture)
        {
            _fixture = fixture;
        }

        private class LoginCallback : ILoginCallback
        {
            public readonly TaskCompletionSource<string> Result = new TaskCompletionSource<string>();
            public void LoginSucceeded() => Result.TrySetResult("OK");
            public void FailedConnectToController(string message) => Result.TrySetResult("Failed: " + message);
            public void LoginFailed(string message) => Result.TrySetResult("Refused: " + message);
        }

        /// <summary>Takes what it needs from each result before telling the counter, as the chart does.</summary>
        private class Updater<T> : IUpdaterFromAction
        {
            private readonly System.Func<ResultItem, T> _read;
            public readonly BlockingCollection<T> Items = new BlockingCollection<T>();
            public Updater(System.Func<ResultItem, T> read) { _read = read; }
            public void Update(ResultItem dataItem, UpdateCounter updateCounter)
            {
                Items.Add(_read(dataItem));
                updateCounter.Consumed();
            }
        }

        private class NoLog : global::QuavaRel.ActionProtocol.Loger.ILoger
        {
            public void Debug(object message) { }
            public void Info(object message) { }
            public void Fatal(object message) { }
            public void Error(object message) { }
            public void Warn(object message) { }
        }

        private class ResultCallback : IResultCallback
        {
            public readonly TaskCompletionSource<List<ResultItem>> Done = new TaskCompletionSource<List<ResultItem>>();
            void IResultCallback.Done(List<ResultItem> data) => Done.TrySetResult(data);
            public void Update(ResultItem data) { }
        }

        private static string Login()
        {
            var callback = new LoginCallback();
            ActionService.Instance.LoginAction(callback);
            Assert.True(callback.Result.Task.Wait(15000), "no login answer");
            return callback.Result.Task.Result;
        }

        /// <summary>Polls one variable as the chart does, and returns its first result.</summary>
        private static T ReadChartVariable<T>(string name, System.Func<ResultItem, T> read)
        {
            var updater = new Updater<T>(read);
            ActionService.Instance.GetChartVardbRequest(name, updater);
            ActionService.Instance.StartRequestingChart(1);
            try
            {
                Assert.True(updater.Items.TryTake(out T item, 15000), "no value for " + name);
                return item;
            }
            finally
            {
                ActionService.Instance.StopRequestingChart();
                ActionService.Instance.RemoveChartVardbRequest(name, updater);
                ActionService.Instance.ClearChartVardbRequests();
            }
        }

        [Fact]
        public void PlainLogin_IsRefusedWithNack13ForAWrongPassword_AndAcceptedWithTheProfilesAccount()
        {
            // A relogin while the previous socket's listener is still unwinding can cancel the new connect (the
            // client's own race, ending in its 30 s timeout): log out and let it unwind first.
            ActionService.Instance.LogoutAction();
            System.Threading.Thread.Sleep(300);

            Profile wrong = _fixture.Turbine.CopyNotNonProfile();
            wrong.ProfileName = "wrong password";
            wrong.ActionPassword = "nope";
            Assert.Null(ProfileManager.Instance.AddProfile(wrong));
            ProfileManager.Instance.SetActiveProfile(ProfileManager.Instance.CurrentProfileList.Find(p => p.ProfileName == "wrong password").ID);
            try
            {
                // The resolver reports a refusal only for NACK 13; the controller's text comes through.
                Assert.Equal("Refused: WRONG USER OR PASSWORD", Login());
                Assert.Equal(ActionProtocolConnectionState.NotConnected, ActionService.Instance.ActionProtocol.CurrentState);
            }
            finally
            {
                ProfileManager.Instance.DeleteProfile(ProfileManager.Instance.ActiveProfile.ID);
            }

            System.Threading.Thread.Sleep(300);  // the refused socket's listener unwinding, as above
            _fixture.Activate();
            Assert.Equal("OK", Login());
            Assert.Equal(ActionProtocolConnectionState.LoggedIn, ActionService.Instance.ActionProtocol.CurrentState);

            // Idle (no request pending, e.g. the chart paused) past the 5 s receive timeout: the session stays.
            System.Threading.Thread.Sleep(6500);
            Assert.Equal(ActionProtocolConnectionState.LoggedIn, ActionService.Instance.ActionProtocol.CurrentState);
        }

        [Fact]
        public void ChartPolling_OfAnUnknownVariable_GivesTheControllersNackText()
        {
            _fixture.Activate();
            Assert.Equal("OK", Login());

            var read = ReadChartVariable("NoSuchSignal", item => new
            {
                item.ResultType,
                Text = ((ClientRequestResponsePacket)item.Result).GetNackDescription(),
            });

            Assert.Equal(ResultType.NackError, read.ResultType);
            Assert.Equal("The variable does not exist\n", read.Text);
        }

        [Fact]
        public void SetVardbRequest_WritesAWritableVariable_AndIsRefusedForAReadOnlyOne()
        {
            _fixture.Activate();
            Assert.Equal("OK", Login());
            ActionProtocolImpl protocol = ActionService.Instance.ActionProtocol;

            var limit = ReadChartVariable("PowerLimit", item => new VariableObjectType1((VariableObjectType1)item.Result));
            limit.SetNumericData(1800m, true);
            var written = new ResultCallback();
            Assert.True(protocol.SetVardbRequest(limit, "VARDB", written) >= 0);
            Assert.True(written.Done.Task.Wait(10000));
            var ack = (VarDBSetStruct)written.Done.Task.Result[0].Result;
            Assert.True(ack.OperationSuccess, ack.ErrorMessage);
            Assert.Equal("1800", ReadChartVariable("PowerLimit", item => ActionProtocolDataParser.GetNumericStringFromResultItem(item)));

            var site = ReadChartVariable("SiteName", item => new VariableObjectType1((VariableObjectType1)item.Result));
            foreach (string name in new[] { "North ridge", "Caldaza Hill" })
            {
                site.SetStringData(name);
                written = new ResultCallback();
                protocol.SetVardbRequest(site, "VARDB", written);
                Assert.True(written.Done.Task.Wait(10000));
                Assert.Equal(name, ReadChartVariable("SiteName", item => ActionProtocolDataParser.GetStringFromResultItem(item)));
            }

            var power = ReadChartVariable("Power", item => new VariableObjectType1((VariableObjectType1)item.Result));
            power.SetNumericData(1m, true);
            var refused = new ResultCallback();
            protocol.SetVardbRequest(power, "VARDB", refused);
            Assert.True(refused.Done.Task.Wait(10000));
            ack = (VarDBSetStruct)refused.Done.Task.Result[0].Result;
            Assert.False(ack.OperationSuccess);
            Assert.Equal("Read/Write access is not granted", ack.ErrorMessage);
            Assert.Equal("1450", ReadChartVariable("Power", item => ActionProtocolDataParser.GetNumericStringFromResultItem(item)));
        }
    
        [Fact]
        public void AControllerClosingTheSession_LogsTheLibrarysClientOut()
        {
            var other = global::Controller.ControllerServer.Start(0, 0, 0);
            var protocol = new ActionProtocolImpl(new NoLog(), false);
            var login = new LoginCallback();
            protocol.PlainLogin(global::Controller.ControllerServer.User, global::Controller.ControllerServer.Password, "127.0.0.1", other.ActionPort, login);
            Assert.True(login.Result.Task.Wait(15000));
            Assert.Equal("OK", login.Result.Task.Result);
            other.Dispose();
            QuavaRelFixture.WaitFor(() => protocol.CurrentState == ActionProtocolConnectionState.NotConnected, "the lost session", 4000);
        }

        [Fact]
        public void ChallengeLogin_AndTheVariableNamespaceList_OfTheLibrary()
        {
            // Library API without a screen: its own protocol object, as a client of the library would use it.
            var protocol = new ActionProtocolImpl(new NoLog(), false);
            int port = _fixture.Controller.ActionPort;
            var refused = new LoginCallback();
            protocol.Login(global::Controller.ControllerServer.User, "nope", "127.0.0.1", port, 0x0123, 4711u, refused);
            Assert.True(refused.Result.Task.Wait(15000));
            Assert.Equal("Refused: WRONG PASSWORD", refused.Result.Task.Result);  // NACK 13 to the MD5 challenge response
            System.Threading.Thread.Sleep(300);

            var accepted = new LoginCallback();
            protocol.Login(global::Controller.ControllerServer.User, global::Controller.ControllerServer.Password, "127.0.0.1", port, 0x0123, 4711u, accepted);
            Assert.True(accepted.Result.Task.Wait(15000));
            Assert.Equal("OK", accepted.Result.Task.Result);

            var grid = new ResultCallback();
            protocol.GetListRequest("VARDB", "Grid", grid);
            Assert.True(grid.Done.Task.Wait(10000));
            Assert.Equal(new[] { "GridFrequency", "GridVoltage" }, Names(grid.Done.Task.Result));

            var all = new ResultCallback();  // 12 names come in two answers, the second asked for after the last item
            protocol.GetListRequest("VARDB", "", all);
            Assert.True(all.Done.Task.Wait(10000));
            Assert.Equal(2, all.Done.Task.Result.Count);
            Assert.Equal(12, Names(all.Done.Task.Result).Length);
            Assert.Contains("TurbineName", Names(all.Done.Task.Result));

            var values = new ResultCallback();  // a null name is not asked for, and the request still ends
            protocol.GetVarDbRequest(new[] { "GridFrequency", null }, values);
            Assert.True(values.Done.Task.Wait(10000));
            Assert.Single(values.Done.Task.Result);
            protocol.LogOut();
        }

        private static string[] Names(List<ResultItem> results)
        {
            var names = new List<string>();
            foreach (ResultItem result in results)
            {
                foreach (ClientListOptResponseItem item in ((ClientListOptResponsePacket)result.Result).ResponseItems)
                {
                    names.Add(item.StringData);
                }
            }
            return names.ToArray();
        }
    }
}
