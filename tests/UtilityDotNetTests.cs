using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Resources;
using System.Security.Authentication;
using System.Text;
using System.Threading;
using Obveza.Utility.DotNet;
using Xunit;

namespace Obveza.Tests
{
    /// <summary>
    /// 002: the utility library's jobs that run on this machine.
    /// </summary>
    public class UtilityDotNetTests
    {
        #region enum texts

        /// <summary>
        /// A resource class in the shape of a designer class, over fixed texts.
        /// </summary>
        internal class Texts
        {
            private class DictionaryResourceManager : ResourceManager
            {
                public override string GetString(string name, CultureInfo culture)
                {
                    var texts = new Dictionary<string, string> { { "Switch_On", "Ein" }, { "Lamp_Off", "Aus" }, { "Greeting", "{0} ist {1}" } };
                    string text;
                    return texts.TryGetValue(name, out text) ? text : null;
                }
            }

            internal static ResourceManager ResourceManager { get { return new DictionaryResourceManager(); } }
        }

        [TypeConverter(typeof(EnumStringResourceConverter))]
        [EnumStringResourceConverter(typeof(Texts))]
        public enum Switch { On, Off }

        [TypeConverter(typeof(EnumStringResourceConverter))]
        [EnumStringResourceConverter(typeof(Texts), "Lamp")]
        public enum LampState { On, Off }

        [Fact]
        public void EnumTextsComeFromTheNamedResourceClass()
        {
            Assert.Equal("Ein", EnumStringResourceConverter.GetString(Switch.On));
            // No key: the member name.
            Assert.Equal("Off", EnumStringResourceConverter.GetString(Switch.Off, CultureInfo.InvariantCulture));
            // The attribute's enum name replaces the type name in the key.
            Assert.Equal("Aus", EnumStringResourceConverter.GetString(LampState.Off));

            TypeConverter converter = TypeDescriptor.GetConverter(typeof(Switch));
            Assert.Equal("Ein", converter.ConvertToString(Switch.On));
            Assert.Equal(Switch.On, converter.ConvertFromString("Ein"));
            Assert.Equal(Switch.Off, converter.ConvertFromString("Off"));

            // LocalizedText formats enum arguments with their texts.
            var text = new LocalizedText(typeof(Texts), "Greeting", LampState.On, Switch.On);
            Assert.Equal("On ist Ein", text.ToString(CultureInfo.InvariantCulture, null));
        }

        #endregion

        [Fact]
        public void ZipFileStartsEmptyAndKeepsItsChanges()
        {
            var zip = new BuiltInZipFile(new byte[0]);
            Assert.Equal(0, zip.Count);
            Assert.Null(zip["page.json"]);

            zip.AddStringAsFile("{\"a\":1}", "page.json", "");
            zip.AddStringAsFile("ä", "b.txt", "dir\\sub");
            Assert.Throws<ArgumentException>(() => zip.AddStringAsFile("x", "page.json", ""));

            var reread = new BuiltInZipFile(zip.GetBytes());
            Assert.Equal(new[] { "page.json", "dir/sub/b.txt" }, reread.EntryFilenames);
            Assert.Equal("{\"a\":1}", reread["page.json"].ExtractAsString());
            Assert.Equal("ä", new StreamReader(reread.GetInputStream(reread[1])).ReadToEnd());

            reread.RemoveEntry(reread["page.json"]);
            using (var content = new MemoryStream(Encoding.UTF8.GetBytes("neu")))
                reread.UpdateFileStream("b.txt", "dir/sub", content);
            var last = new BuiltInZipFile(reread.GetBytes());
            Assert.Equal(new[] { "dir/sub/b.txt" }, last.EntryFilenames);
            Assert.Equal("neu", last[0].ExtractAsString());

            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            try
            {
                last.ExtractAll(folder);
                Assert.Equal("neu", File.ReadAllText(Path.Combine(folder, "dir", "sub", "b.txt")));
                Assert.Throws<IOException>(() => last[0].Extract(folder, false));
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void TimeZoneConversionsHandleDaylightSavingTime()
        {
            TimeZoneInfo berlin = TimeZoneInfo.FindSystemTimeZoneById(WindowsTimeZoneToOlsonMapper.Convert("W. Europe Standard Time"));
            Assert.Equal("Europe/Berlin", berlin.Id);
            Assert.Equal("W. Europe Standard Time", WindowsTimeZoneToOlsonMapper.ConvertFromOlson("Europe/Berlin"));
            Assert.Throws<ArgumentException>(() => WindowsTimeZoneToOlsonMapper.Convert("Europe/Berlin"));

            Assert.Equal(new DateTime(2024, 7, 1, 10, 0, 0), Extentions.ToUniversalTime(berlin, new DateTime(2024, 7, 1, 12, 0, 0)));
            // 02:30 doesn't exist on the spring-forward day: taken as 03:30 summer time.
            Assert.Equal(new DateTime(2024, 3, 31, 1, 30, 0), Extentions.ToUniversalTime(berlin, new DateTime(2024, 3, 31, 2, 30, 0)));
            // 02:30 exists twice on the fall-back day: taken as standard time.
            Assert.Equal(new DateTime(2024, 10, 27, 1, 30, 0), Extentions.ToUniversalTime(berlin, new DateTime(2024, 10, 27, 2, 30, 0)));
            Assert.Equal(new DateTime(2024, 1, 1, 1, 0, 0), Extentions.FromUniversalTime(berlin, new DateTime(2024, 1, 1, 0, 0, 0)));
        }

        [Fact]
        public void IsoWeekBelongsToTheYearOfItsThursday()
        {
            int isoYear;
            Calendar calendar = CultureInfo.InvariantCulture.Calendar;
            Assert.Equal(53, Extentions.GetIso8601WeekOfYear(calendar, new DateTime(2021, 1, 3), CalendarWeekRule.FirstDay, DayOfWeek.Sunday, out isoYear));
            Assert.Equal(2020, isoYear);
            Assert.Equal(1, Extentions.GetIso8601WeekOfYear(calendar, new DateTime(2024, 12, 30), CalendarWeekRule.FirstDay, DayOfWeek.Sunday, out isoYear));
            Assert.Equal(2025, isoYear);
            Assert.Equal(24, Extentions.GetIso8601WeekOfYear(calendar, new DateTime(2024, 6, 12), CalendarWeekRule.FirstDay, DayOfWeek.Sunday, out isoYear));
            Assert.Equal(2024, isoYear);
        }

        public class FileMessage : LargeObjectMSMQMsg
        {
            public string FileName;
        }

        [Fact]
        public void LargeMessageIsSplitIntoPartsAndJoinedAgain()
        {
            var message = new FileMessage { FileName = "a.bin", Data = Enumerable.Range(0, 10).Select(i => (byte)i).ToArray() };
            FileMessage[] parts = LargeObjectMSMQMsg.CreateParts(message, 4);

            Assert.Equal(new[] { 4, 4, 2 }, parts.Select(p => p.Data.Length));
            Assert.All(parts, p => Assert.Equal(Tuple.Create(message.ID, "a.bin", 3), Tuple.Create(p.ID, p.FileName, p.NumDataParts)));
            Assert.Equal(new[] { 1, 2, 3 }, parts.Select(p => p.DataPartIndex));

            Assert.Null(LargeObjectMSMQMsg.AddReceivedPartMsg(parts[2], TimeSpan.FromMinutes(1)));
            Assert.Null(LargeObjectMSMQMsg.AddReceivedPartMsg(parts[0], TimeSpan.FromMinutes(1)));
            Assert.Equal(67, LargeObjectMSMQMsg.GetReceivedCacheInfo(parts[1]).PercentDone);
            FileMessage joined = LargeObjectMSMQMsg.AddReceivedPartMsg(parts[1], TimeSpan.FromMinutes(1));
            Assert.Equal(message.Data, joined.Data);
            Assert.Equal("a.bin", joined.FileName);
        }

        [Fact]
        public void LargeMessageWithAPartMissingOrRepeatedIsNotJoined()
        {
            var message = new FileMessage { FileName = "b.bin", Data = new byte[16] };
            FileMessage[] parts = LargeObjectMSMQMsg.CreateParts(message, 4);

            // Received as 1, 1, 2, 3: part 4 is missing.
            foreach (FileMessage part in new[] { parts[0], parts[0], parts[1] })
                Assert.Null(LargeObjectMSMQMsg.AddReceivedPartMsg(part, TimeSpan.FromMinutes(1)));
            Assert.ThrowsAny<Exception>(() => LargeObjectMSMQMsg.AddReceivedPartMsg(parts[2], TimeSpan.FromMinutes(1)));
        }

        [Fact]
        public void TextFileIsLocalizedFromTheResxBesideIt()
        {
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(folder);
            try
            {
                File.WriteAllText(Path.Combine(folder, "page.html"), "<p><%Gruss%>, <%Name%></p>");
                using (var writer = new ResXResourceWriter(Path.Combine(folder, "page.resx")))
                {
                    writer.AddResource("Gruss", "Hallo");
                    writer.AddResource("Selbst", "x <%Selbst%>");
                    writer.AddResource("A", "<%B%>");
                    writer.AddResource("B", "<%A%>");
                    writer.AddResource("C", "<%Gruss%>!");
                }

                TextLocalisator.CompileAllResourceFiles(folder);
                var localisator = new TextLocalisator(CultureInfo.InvariantCulture);
                string text = localisator.LocalizeFile(Path.Combine(folder, "page.html"), true);
                Assert.Equal("<p>Hallo, Welt</p>", localisator.ReplaceText(text, "Name", "Welt"));

                // Markers inside a value are filled too; one that leads back to its own key keeps
                // that marker instead of growing forever.
                var cyclic = System.Threading.Tasks.Task.Run(() => localisator.LocalizeText("<%C%> <%Selbst%> <%A%>"));
                Assert.True(cyclic.Wait(5000));
                Assert.Equal("Hallo! x <%Selbst%> <%A%>", cyclic.Result);
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void FifoLogbookKeepsTheNewestEntriesAcrossAReload()
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString(), "log.xml");
            var logbook = new XmlFifoLogbook(file, 5);
            DateTime start = DateTime.UtcNow.AddHours(-1);
            for (int i = 0; i < 6; i++)
                logbook.AddLog(new XmlFifoLogBookLogItem { Time = start.AddMinutes(i), Title = "T" + i, Text = "Eintrag " + i });

            // The sixth entry passes the limit of 5: the log is cut to the newest 4.
            Assert.Equal(new[] { "T5", "T4", "T3", "T2" }, logbook.Items.Select(item => item.Title));
            Assert.Equal(new[] { "T5", "T4", "T3", "T2" }, new XmlFifoLogbook(file, 5).Items.Select(item => item.Title));
            // The times come back as the UTC times written.
            DateTime newest = new XmlFifoLogbook(file, 5).Items.First().Time;
            Assert.Equal(Tuple.Create(start.AddMinutes(5), DateTimeKind.Utc), Tuple.Create(newest, newest.Kind));

            logbook.DeleteLogfile();
            Assert.Empty(new XmlFifoLogbook(file, 5).Items);
            Directory.Delete(Path.GetDirectoryName(file), true);
        }

        [Fact]
        public void FifoLogbookEntryKeepsItsDataAcrossAReload()
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString(), "log.xml");
            var table = new System.Data.DataTable("Werte");
            table.Columns.Add("Wert", typeof(decimal));
            table.Rows.Add(1.5m);
            new XmlFifoLogbook(file, 5).AddLog(new XmlFifoLogBookLogItem { Title = "T", Data = table });

            var data = (System.Data.DataTable)new XmlFifoLogbook(file, 5).Items.Single().Data;
            Assert.Equal(1.5m, data.Rows[0]["Wert"]);
            Directory.Delete(Path.GetDirectoryName(file), true);
        }

        [Fact]
        public void MovingAverageDropsSamplesOutsideItsWindow()
        {
            using (var average = new TimeMovingAverage(TimeSpan.FromMilliseconds(600), TimeSpan.FromMilliseconds(50)))
            {
                average.AddSample(2);
                average.AddSample(4);
                // A sample counts once the next part interval has begun.
                Assert.True(SpinWait.SpinUntil(() => average.MovingCount == 2, 2000));
                Assert.Equal(3, average.Average);
                Assert.Equal(6, average.MovingTotal);
                Assert.True(SpinWait.SpinUntil(() => average.MovingCount == 0, 3000));
                Assert.Equal(2, average.TotalCount);
            }
        }

        [Fact]
        public void MovingAverageStaysEmptyAfterClearingOnceTheWindowPasses()
        {
            using (var average = new TimeMovingAverage(TimeSpan.FromMilliseconds(200), TimeSpan.FromMilliseconds(50)))
            {
                average.AddSample(2);
                Assert.True(SpinWait.SpinUntil(() => average.MovingCount == 1, 2000));
                average.ClearSamples();
                Thread.Sleep(600);
                Assert.Equal(Tuple.Create(0, 0f), Tuple.Create(average.MovingCount, average.MovingTotal));
            }
        }

        [Fact]
        public void WorkerStopsOnRequestAndListReportsChanges()
        {
            var started = new ManualResetEventSlim();
            bool sawStopRequest = false;
            var worker = new WorkerThread();
            worker.Start(() =>
            {
                started.Set();
                sawStopRequest = worker.WaitForStopRequest(5000);
                worker.SignalStopped();
            });
            Assert.True(started.Wait(5000));
            Assert.True(worker.IsRunning);
            worker.Stop(5000);
            Assert.True(sawStopRequest);
            Assert.False(worker.IsRunning);

            // A stop right after the start reaches the job once it begins.
            bool sawEarlyStop = false;
            worker.Start(() => { sawEarlyStop = worker.WaitForStopRequest(5000); worker.SignalStopped(); });
            worker.Stop(5000);
            Assert.True(sawEarlyStop);

            // The plain Stop waits the StopTimeout that the worker was built with.
            var slow = new WorkerThread(200);
            var release = new ManualResetEventSlim();
            slow.Start(() => { release.Wait(10000); slow.SignalStopped(); });
            var watch = System.Diagnostics.Stopwatch.StartNew();
            slow.Stop();
            release.Set();
            Assert.True(watch.ElapsedMilliseconds < 5000);

            var list = new LockedList<int>();
            int events = 0;
            list.OnListChanged += changed => events++;
            Assert.False(list.ListChanged(false));
            list.Add(1);
            list.AddRange(new[] { 2, 3 });
            list.RemoveAll(i => i > 1);
            Assert.Equal(new[] { 1 }, list);
            Assert.Equal(3, events);
            Assert.True(list.ListChanged(true));
            Assert.False(list.ListChanged(false));
        }

        [Fact]
        public void WorkerThatEndsAtOnceIsNotRunning()
        {
            int running = 0;
            for (int i = 0; i < 20; i++)
            {
                var worker = new WorkerThread();
                var ended = new ManualResetEventSlim();
                worker.Start(() => { worker.SignalStopped(); ended.Set(); });
                Assert.True(ended.Wait(5000));
                running += worker.IsRunning ? 1 : 0;
            }
            Assert.Equal(0, running);
        }

        [Fact]
        public void NtpPeriodIsStoredAsTheNumberTheTimeServiceReads()
        {
            W32Time.NtpPeriod = (int)W32Time.NtpPeriodEnum.Weekly;
            using (var key = ObvezaSystemInformation.HKLM.OpenSubKey(@"SYSTEM\CurrentControlSet\Services\W32Time\Parameters"))
                Assert.Equal(Microsoft.Win32.RegistryValueKind.DWord, key.GetValueKind("Period"));
            Assert.Equal(65533, W32Time.NtpPeriod);
        }

        [Fact]
        public void SmallHelpersKeepHistoryAndPrintBytes()
        {
            var bits = new StatisticBits(3);
            bits.Reset();
            foreach (bool b in new[] { true, false, true, true })
                bits.Set(b);
            Assert.Equal(new[] { true, true, false }, bits.Bits());
            Assert.Equal(2, bits.SetCount);

            Assert.Equal("[0A FF]", BytearrayToString.ToString(new byte[] { 0x0A, 0xFF }));
            Assert.Equal("[FF]", BytearrayToString.ToString(new byte[] { 0x0A, 0xFF, 0x01 }, 1, 1));
            Assert.Equal("[]", BytearrayToString.ToString(null));
        }

        [Fact]
        public void SmtpTestLogsInAndRejectsAWrongPassword()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var server = new Thread(() =>
            {
                // A mail server that greets, accepts HELO and accepts the login user/geheim.
                for (int session = 0; session < 2; session++)
                {
                    using (TcpClient client = listener.AcceptTcpClient())
                    using (var reader = new StreamReader(client.GetStream()))
                    using (var writer = new StreamWriter(client.GetStream()) { AutoFlush = true, NewLine = "\r\n" })
                    {
                        writer.WriteLine("220 ready");
                        reader.ReadLine();
                        writer.WriteLine("250 hello");
                        reader.ReadLine();
                        writer.WriteLine("334 VXNlcm5hbWU6");
                        string user = Encoding.UTF8.GetString(Convert.FromBase64String(reader.ReadLine()));
                        writer.WriteLine("334 UGFzc3dvcmQ6");
                        string password = Encoding.UTF8.GetString(Convert.FromBase64String(reader.ReadLine()));
                        writer.WriteLine(user == "user" && password == "geheim" ? "235 ok" : "535 denied");
                    }
                }
            });
            server.IsBackground = true;
            server.Start();
            try
            {
                int port = ((IPEndPoint)listener.LocalEndpoint).Port;
                SmtpConnectionTest.Test("127.0.0.1", port, false, "user", "geheim");
                Assert.Throws<AuthenticationException>(() => SmtpConnectionTest.Test("127.0.0.1", port, false, "user", "falsch"));
            }
            finally
            {
                listener.Stop();
            }
        }

        [Fact]
        public void SmtpTestReadsAReplyThatArrivesInPieces()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var server = new Thread(() =>
            {
                // The greeting comes in two packets, the second after a pause.
                using (TcpClient client = listener.AcceptTcpClient())
                using (var reader = new StreamReader(client.GetStream()))
                {
                    NetworkStream stream = client.GetStream();
                    stream.Write(Encoding.ASCII.GetBytes("22"), 0, 2);
                    Thread.Sleep(300);
                    stream.Write(Encoding.ASCII.GetBytes("0 ready\r\n"), 0, 9);
                    reader.ReadLine();
                    stream.Write(Encoding.ASCII.GetBytes("250 hello\r\n"), 0, 11);
                }
            });
            server.IsBackground = true;
            server.Start();
            try
            {
                SmtpConnectionTest.Test("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port, false);
            }
            finally
            {
                listener.Stop();
            }
        }

        [Fact]
        public void SmtpTestWithSslAsksForStartTlsInPlainText()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var received = new List<string>();
            var server = new Thread(() =>
            {
                // A submission port: greeting, EHLO and STARTTLS in plain text, then the handshake.
                using (TcpClient client = listener.AcceptTcpClient())
                using (var reader = new StreamReader(client.GetStream()))
                using (var writer = new StreamWriter(client.GetStream()) { AutoFlush = true, NewLine = "\r\n" })
                {
                    client.ReceiveTimeout = 3000;
                    try
                    {
                        writer.WriteLine("220 ready");
                        received.Add(reader.ReadLine());
                        writer.Write("250-hello\r\n250 STARTTLS\r\n");
                        received.Add(reader.ReadLine());
                        writer.WriteLine("220 go ahead");
                    }
                    catch (IOException) { }
                }
            });
            server.IsBackground = true;
            server.Start();
            try
            {
                // The server closes instead of a handshake.
                Assert.ThrowsAny<Exception>(() => SmtpConnectionTest.Test("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port, true));
                server.Join(5000);
                Assert.Equal(new[] { "EHLO " + Dns.GetHostName(), "STARTTLS" }, received);
            }
            finally
            {
                listener.Stop();
            }
        }

        [Fact]
        public void StatisticBitsMadeWithoutASizeKeepThirtyResults()
        {
            var bits = new StatisticBits();
            for (int i = 0; i < 31; i++)
                bits.Set(true);
            Assert.Equal(30, bits.SetCount);
        }
    }
}
