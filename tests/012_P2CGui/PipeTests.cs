using System;
using System.Threading;
using P2CGui;
using Xunit;

namespace Security.Tests.P2CGui
{
    /// <summary>
    /// The hand-over of a second start's command line to the running copy (Program.TestSingleInstance
    /// writes it, MainForm.ThreadRun listens), over the named-pipe calls of pipeAPI.cs.
    /// </summary>
    public class PipeTests
    {
        [Fact]
        public void ACommandLineWrittenByASecondStartReachesTheListeningCopy()
        {
            string name = "p2c_test_pipe_" + Guid.NewGuid().ToString("N");
            int server = NamedPipeAPI.Create(name, 256, 0);
            int closeEvent = pipeAPI.CreateEvent(IntPtr.Zero, 1, 0, IntPtr.Zero);
            Assert.NotEqual(0, server);
            string received = null;
            var listener = new Thread(() =>
            {
                if (NamedPipeAPI.Listen(server, closeEvent))
                {
                    while (!NamedPipeAPI.BytesWaitingOnPipe(server)) { }
                    received = NamedPipeAPI.ReadText(server);
                    NamedPipeAPI.Disconnect(server);
                }
            });
            listener.Start();

            string commandLine = "P2CGui.exe /open \"/cases/a b.p2c\"";
            int client = NamedPipeAPI.Connect(name);
            Assert.NotEqual(0, client);
            NamedPipeAPI.WriteText(client, commandLine);
            NamedPipeAPI.Close(client);

            Assert.True(listener.Join(10000));
            Assert.Equal(commandLine, received);
            NamedPipeAPI.Close(server);
            pipeAPI.CloseHandle(closeEvent);
        }

        [Fact]
        public void TheCloseEventEndsAListenWithoutAClientAndNoCopyMeansNoConnection()
        {
            int server = NamedPipeAPI.Create("p2c_test_pipe_" + Guid.NewGuid().ToString("N"), 256, 0);
            int closeEvent = pipeAPI.CreateEvent(IntPtr.Zero, 1, 0, IntPtr.Zero);
            bool? connected = null;
            var listener = new Thread(() => connected = NamedPipeAPI.Listen(server, closeEvent));
            listener.Start();
            Thread.Sleep(200);
            pipeAPI.SetEvent(closeEvent);
            Assert.True(listener.Join(10000));
            Assert.False(connected);
            NamedPipeAPI.Close(server);
            pipeAPI.CloseHandle(closeEvent);

            Assert.Equal(0, NamedPipeAPI.Connect("p2c_no_such_pipe_" + Guid.NewGuid().ToString("N")));
        }
    }
}
