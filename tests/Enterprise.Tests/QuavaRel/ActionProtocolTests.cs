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
                Assert.Equal("Failed: WRONG USER OR PASSWORD", Login());
                Assert.Equal(ActionProtocolConnectionState.NotConnected, ActionService.Instance.ActionProtocol.CurrentState);
            }
            finally
            {
                ProfileManager.Instance.DeleteProfile(ProfileManager.Instance.ActiveProfile.ID);
            }

            _fixture.Activate();
            Assert.Equal("OK", Login());
            Assert.Equal(ActionProtocolConnectionState.LoggedIn, ActionService.Instance.ActionProtocol.CurrentState);
        }

        [Fact]
        public void ChartPolling_ReadsAVariable_WithItsScalingAndUnit()
        {
            _fixture.Activate();
            Assert.Equal("OK", Login());

            var read = ReadChartVariable("GenSpeed", item => new
            {
                item.ResultType,
                ((VariableObjectType1)item.Result).ObejctName,
                Value = ActionProtocolDataParser.GetNumericStringFromResultItem(item),
                Unit = ActionProtocolDataParser.GetUnit(((VariableObjectType1)item.Result).UnitType),
            });

            Assert.Equal(ResultType.Done, read.ResultType);
            Assert.Equal("GenSpeed", read.ObejctName);
            Assert.Equal("1523.4", read.Value);  // raw 15234, scale ÷10, precision 1
            Assert.Equal("RPM", read.Unit);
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
    }
}
