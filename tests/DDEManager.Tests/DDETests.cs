using System;
using System.Diagnostics;
using System.Threading;
using DDEManager;
using Xunit;

namespace DDEManager.Tests
{
    public class DDETests
    {
        public DDETests()
        {
            DDEConnection.Initialize(null);
        }

        private static T WaitFor<T>(Func<T> get) where T : class
        {
            var watch = Stopwatch.StartNew();
            T value;
            while ((value = get()) == null && watch.ElapsedMilliseconds < 5000)
                Thread.Sleep(10);
            return value;
        }

        [Fact]
        public void ConnectionReadsWritesAndSubscribesToAServiceItem()
        {
            using (var service = new DDEService("TestJob", null))
            {
                Assert.True(service.RegisterItem("Pump", "Pressure", "1", 10, 10));
                using (var conn = new DDEConnection("testjob", "pump", 10, false))
                {
                    Assert.Equal("1", conn.Read("pressure", 1000));
                    Assert.True(conn.Write("Pressure", "2", 1000));
                    Assert.Equal("2", service.GetNextClientData("Pump", "Pressure"));
                    Assert.True(conn.Subscribe("Pressure"));
                    Assert.True(service.AppendServerData("Pump", "Pressure", "3"));
                    Assert.Equal("3", WaitFor(() => conn.GetNextData("Pressure")));
                    Assert.Null(conn.Read("Flow", 1000));
                    Assert.NotNull(conn.ErrorMsg);
                }
            }
        }

        [Fact]
        public void ConnectionToAnUnknownServiceOrTopicFails()
        {
            Assert.Throws<DDEConnectionException>(() => new DDEConnection("NoSuchService", "Pump", 10, true));
            using (var service = new DDEService("TestTopics", null))
            {
                service.RegisterItem("Pump", "Pressure", "1", 10, 10);
                Assert.Throws<DDEConnectionException>(() => new DDEConnection("TestTopics", "Valve", 10, true));
            }
            Assert.Throws<DDEServiceException>(() =>
            {
                using (new DDEService("TestTwice", null))
                    new DDEService("TestTwice", null);
            });
        }

        [Fact]
        public void BuffersKeepOnlyTheNewestValuesUpToTheirCapacity()
        {
            using (var service = new DDEService("TestCapacity", null))
            {
                Assert.False(service.RegisterItem("Pump", "Flow", "1", 0, 10));
                Assert.True(service.RegisterItem("Pump", "Pressure", "1", 2, 2));
                using (var conn = new DDEConnection("TestCapacity", "Pump", 10, true))
                {
                    foreach (var value in new[] { "a", "b", "c" })
                    {
                        conn.Write("Pressure", value, 1000);
                        service.AppendServerData("Pump", "Pressure", value);
                    }
                    Assert.Equal(new[] { "b", "c" }, service.GetAllClientData("Pump", "Pressure"));
                    Assert.Equal("b", conn.Read("Pressure", 1000));
                    Assert.Equal("c", conn.Read("Pressure", 1000));
                    Assert.Equal("c", conn.Read("Pressure", 1000));
                }
            }
        }

        [Fact]
        public void DisposingAConnectionTwiceKeepsTheSharedClientOfTheOthers()
        {
            using (var service = new DDEService("TestShared", null))
            {
                service.RegisterItem("Pump", "Pressure", "1", 10, 10);
                using (var other = new DDEConnection("TestShared", "Pump", 10, true))
                {
                    var conn = new DDEConnection("TestShared", "Pump", 10, true);
                    conn.Dispose();
                    conn.Dispose();
                    Assert.True(other.IsConnected);
                    Assert.Equal("1", other.Read("Pressure", 1000));
                }
            }
        }

        [Fact]
        public void ReadingAReservedSystemItemOnARegisteredTopicIsRefused()
        {
            using (var service = new DDEService("TestReserved", null))
            {
                service.RegisterItem("Pump", "Pressure", "1", 10, 10);
                using (var conn = new DDEConnection("TestReserved", "Pump", 10, false))
                {
                    Assert.Null(conn.Read("Topics", 1000));
                    Assert.NotNull(conn.ErrorMsg);
                    Assert.Equal("1", conn.Read("Pressure", 1000));
                }
            }
        }

        [Fact]
        public void DeregisteringAnItemClosesItsTopicsConnections()
        {
            using (var service = new DDEService("TestDeregister", null))
            {
                service.RegisterItem("Pump", "Pressure", "1", 10, 10);
                using (var conn = new DDEConnection("TestDeregister", "Pump", 10, true))
                {
                    string disconnected = null;
                    conn.Disconnected += (s, e) => disconnected = "yes";
                    Assert.True(service.DeregisterItem("pump", "pressure"));
                    Assert.False(conn.IsConnected);
                    Assert.Equal("yes", WaitFor(() => disconnected));
                    Assert.False(service.DeregisterItem("Pump", "Pressure"));
                    Assert.False(service.AppendServerData("Pump", "Pressure", "2"));
                }
                Assert.Throws<DDEConnectionException>(() => new DDEConnection("TestDeregister", "Pump", 10, true));
            }
        }
    }
}
