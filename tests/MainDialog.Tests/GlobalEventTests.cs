using System.Collections.Generic;
using Fenvevo.Core.Services.Messaging;
using Xunit;

namespace MainDialog.Tests
{
    public class GlobalEventTests
    {
        [Fact]
        public void FiredEventReachesItsHandlersWithItsPropertiesAndNoOtherName()
        {
            List<string> seen = new List<string>();
            EventManager manager = EventManagerFactory.GetEventManager();
            manager.AddHandler("TEST_EVENT_A", delegate(object sender, GlobalEventArgs e)
            {
                seen.Add("A:" + e.GetProperties()["ipaddress"] + ":" + sender);
            });
            manager.AddHandler("TEST_EVENT_B", delegate(object sender, GlobalEventArgs e) { seen.Add("B"); });

            GlobalEventArgs args = new GlobalEventArgs("TEST_EVENT_A");
            args.GetProperties().Add("ipaddress", "127.0.0.2");
            EventManagerFactory.GetEventManager().FireEvent("TEST_EVENT_A", "worker", args);

            Assert.Equal(new[] { "A:127.0.0.2:worker" }, seen);
        }
    }
}
