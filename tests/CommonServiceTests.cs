/*
 * Tests the helpers in Belnevan.CommonService: logging, the mapping from invoke mode to
 * registration name, the per-user settings file, encryption of connection strings and phone
 * numbers, HTTP calls, API configuration, loading types from DLL files, XML loading and text
 * encodings. For each test, the constructor creates a temporary folder and a new container whose
 * logger and user-config store point into that folder. It then installs that container as the main
 * container. Dispose restores the previous container and deletes the folder, so one test never
 * sees files written by another.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Belnevan.CommonService;
using Unity;
using Xunit;

namespace Tests
{
    /// <summary>012 Belnevan.CommonService, through a main container set up as the program sets it.</summary>
    public class CommonServiceTests : IDisposable
    {
        /// <summary>
        /// Empty generic type. It is loaded by name from Tests.dll as an open generic type and
        /// closed over System.String.
        /// </summary>
        public class Holder<T> { }

        /// <summary>
        /// The test XML uses the class name as its root element and the field names as its child
        /// elements.
        /// </summary>
        public class XmlSample
        {
            public string Name;
            public int Qty;
        }

        /// <summary>
        /// The Guid in N format (32 hex digits) makes the folder name unique for each test
        /// instance.
        /// </summary>
        readonly string dir = Path.Combine(Path.GetTempPath(), "cs-tests-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Field initializers run before the constructor body, so this captures the container
        /// before it is replaced and lets Dispose put it back.
        /// </summary>
        readonly IUnityContainer previous = MyAppContext.MainAppContainer;

        public CommonServiceTests()
        {
            Directory.CreateDirectory(dir);
            IUnityContainer c = new UnityContainer();
            // Named registration. The logger test adds a second named IMyLog and expects LogHelper
            // to write to both.
            c.RegisterInstance<IMyLog>("TextFileLog", new TextFileLogImpl { LogFolder = Path.Combine(dir, "log") });
            // Unnamed IUserConfig registration whose file sits in the fresh folder, so the
            // settings tests start with no entries.
            c.RegisterInstance<IUserConfig>(new UserConfigImpl { ConfigFile = Path.Combine(dir, "UserConfig.xml") });
            MyAppContext.MainAppContainer = c;
        }

        public void Dispose()
        {
            MyAppContext.MainAppContainer = previous;
            // Recursive delete, which also removes the log folders and the config files the test
            // created.
            Directory.Delete(dir, true);
        }

        [Fact]
        public void LogHelper_RunLogger_ReachesEveryRegisteredLogger()
        {
            string second = Path.Combine(dir, "log2");
            // Added after construction. Each of the two folders must end up with exactly one .log
            // file that holds all three messages.
            MyAppContext.MainAppContainer.RegisterInstance<IMyLog>("SecondLog", new TextFileLogImpl { LogFolder = second });

            LogHelper.RunLogger("plain message");
            // Message with an exception and extra arguments. The file is expected to join the
            // arguments with ", " and to show the exception as its type name and message.
            LogHelper.RunLogger("failed", new InvalidOperationException("boom"), "p1", 42);
            // Form with a title. The expected text puts the title in brackets and the number in
            // parentheses before the message: "[Title] (3) titled".
            LogHelper.RunLogger("Title", "titled", 3, null);

            foreach (string folder in new[] { Path.Combine(dir, "log"), second })
            {
                // Single() fails the test if a folder holds zero .log files or more than one.
                string text = File.ReadAllText(Directory.GetFiles(folder, "*.log").Single());
                Assert.Contains("plain message", text);
                Assert.Contains("failed", text);
                Assert.Contains("p1, 42", text);
                Assert.Contains("InvalidOperationException: boom", text);
                Assert.Contains("[Title] (3) titled", text);
            }
        }

        [Fact]
        public void UnityInvoker_InvokeMode2RegName_FollowsNetworkStatusAndAccessMode()
        {
            // The status mode and access mode are static settings shared by all tests, so they are
            // saved here and restored in finally.
            NetworkAccessMode access = MyAppContext.CurAccessMode;
            NetworkStatusMode status = MyAppContext.CurStatusMode;
            try
            {
                // Expected mapping when online: LANOnly sends even WCFService to LANDIRECT.
                // RemoteOnly and RemoteAddLocalDb send LANDriectDB to WCFSERVICE. SQLiteDB goes to
                // SQLITELOCAL in the modes that add a local database, and Local gives an empty
                // name. When offline, LANDriectDB goes to SQLITELOCAL.
                MyAppContext.CurStatusMode = NetworkStatusMode.OnLine;
                MyAppContext.CurAccessMode = NetworkAccessMode.LANOnly;
                Assert.Equal("LANDIRECT", UnityInvoker.InvokeMode2RegName(DataInvokeMode.WCFService));
                MyAppContext.CurAccessMode = NetworkAccessMode.RemoteOnly;
                Assert.Equal("WCFSERVICE", UnityInvoker.InvokeMode2RegName(DataInvokeMode.LANDriectDB));
                MyAppContext.CurAccessMode = NetworkAccessMode.RemoteAddLocalDb;
                Assert.Equal("WCFSERVICE", UnityInvoker.InvokeMode2RegName(DataInvokeMode.LANDriectDB));
                Assert.Equal("SQLITELOCAL", UnityInvoker.InvokeMode2RegName(DataInvokeMode.SQLiteDB));
                Assert.Equal("", UnityInvoker.InvokeMode2RegName(DataInvokeMode.Local));
                MyAppContext.CurAccessMode = NetworkAccessMode.LANAndLocalDb;
                Assert.Equal("LANDIRECT", UnityInvoker.InvokeMode2RegName(DataInvokeMode.WCFService));
                Assert.Equal("SQLITELOCAL", UnityInvoker.InvokeMode2RegName(DataInvokeMode.SQLiteDB));
                MyAppContext.CurStatusMode = NetworkStatusMode.OffLine;
                Assert.Equal("SQLITELOCAL", UnityInvoker.InvokeMode2RegName(DataInvokeMode.LANDriectDB));
            }
            finally
            {
                MyAppContext.CurAccessMode = access;
                MyAppContext.CurStatusMode = status;
            }
        }

        [Fact]
        public void UserConfigHelper_AddUpdateGetDelete_RoundTripThroughTheProfileFile()
        {
            // Writing the same key a second time replaces its value, so after three AddUpdate
            // calls the table holds two rows, with skin name set to "Black".
            Assert.True(UserConfigHelper.AddUpdate(UserConfigHelper.C_userskinname, "Blue"));
            Assert.True(UserConfigHelper.AddUpdate(UserConfigHelper.C_userskinname, "Black"));
            Assert.True(UserConfigHelper.AddUpdate(UserConfigHelper.C_WHID, "7"));

            Assert.Equal("Black", UserConfigHelper.GetValue(UserConfigHelper.C_userskinname));
            Assert.Equal(2, UserConfigHelper.GetAllTable().Rows.Count);
            Assert.Equal("7", UserConfigHelper.GetAllValues()[UserConfigHelper.C_WHID]);
            Assert.Equal("7", UserConfigHelper.GetDataRow(UserConfigHelper.C_WHID)[UserConfigImpl.C_Value]);
            // kept in the file: a new instance on the same file reads it back
            Assert.Equal("Black", new UserConfigImpl { ConfigFile = Path.Combine(dir, "UserConfig.xml") }.GetValue(UserConfigHelper.C_userskinname));

            // Delete returns true for a key that exists and false once it is gone. After that,
            // GetValue returns an empty string and GetDataRow returns null.
            Assert.True(UserConfigHelper.Delete(UserConfigHelper.C_WHID));
            Assert.False(UserConfigHelper.Delete(UserConfigHelper.C_WHID));
            Assert.Equal("", UserConfigHelper.GetValue(UserConfigHelper.C_WHID));
            Assert.Null(UserConfigHelper.GetDataRow(UserConfigHelper.C_WHID));
        }

        [Fact]
        public void UserConfigHelper_ConnectionString_EncryptsOnceAndPlainPassesThrough()
        {
            string plain = "Driver={PostgreSQL Unicode};Server=127.0.0.1;Database=clientmain;";
            // The encrypted form must differ from the input and contain no ";". Encrypting it
            // again returns it unchanged, so a stored value can be passed through
            // EncryptConnectionString without being encrypted twice.
            string cypher = UserConfigHelper.EncryptConnectionString(plain);

            Assert.NotEqual(plain, cypher);
            Assert.DoesNotContain(";", cypher);
            Assert.Equal(cypher, UserConfigHelper.EncryptConnectionString(cypher));
            Assert.Equal(plain, UserConfigHelper.DecryptConnectionString(cypher));
            // Decrypting a plain string returns it as it is, so callers can decrypt whichever form
            // they hold.
            Assert.Equal(plain, UserConfigHelper.DecryptConnectionString(plain));

            // one pair, with no ";", as long as base64 could be
            const string dsn = "DSN=ClientMain01";
            // Even this short value with no ";" is still encrypted, and decrypting the result
            // brings back the original.
            Assert.NotEqual(dsn, UserConfigHelper.EncryptConnectionString(dsn));
            Assert.Equal(dsn, UserConfigHelper.DecryptConnectionString(UserConfigHelper.EncryptConnectionString(dsn)));
            Assert.Equal(dsn, UserConfigHelper.DecryptConnectionString(dsn));
        }

        [Fact]
        public void BillSafetyUtil_Phone_EncryptsOnceAndDecrypts()
        {
            string phone = "13800138000";
            // Same contract as for connection strings: encrypting a second time leaves the
            // encrypted text as it is, and decrypting a plain number returns it unchanged.
            string cypher = BillSafetyUtil.PhoneEncrypt(phone);

            Assert.NotEqual(phone, cypher);
            Assert.Equal(cypher, BillSafetyUtil.PhoneEncrypt(cypher));
            Assert.Equal(phone, BillSafetyUtil.PhoneDecrypt(cypher));
            Assert.Equal(phone, BillSafetyUtil.PhoneDecrypt(phone));
            // looks encrypted but does not decrypt: returned unchanged
            Assert.Equal("abcdefgh", BillSafetyUtil.PhoneDecrypt("abcdefgh"));
        }

        [Fact]
        public void HttpUtil_GetAndPost_AgainstLocalListener()
        {
            // Binding to port 0 lets the system pick a free port. The probe is stopped at once so
            // that HttpListener can take that port.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            string url = "http://127.0.0.1:" + port + "/";
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(url);
            listener.Start();
            // Serves requests until listener.Close makes GetContext throw, which ends the task.
            // Each response echoes the method and the request body followed by an HTML-escaped
            // marker; the path /missing also gets status 404.
            Task.Run(() =>
            {
                while (true)
                {
                    HttpListenerContext ctx;
                    try { ctx = listener.GetContext(); }
                    catch (Exception) { return; }
                    string body = new StreamReader(ctx.Request.InputStream).ReadToEnd();
                    if (ctx.Request.Url.AbsolutePath == "/missing")
                    {
                        ctx.Response.StatusCode = 404;
                    }
                    // The marker is sent escaped, and the tests expect "<ok>", so HttpUtil is
                    // expected to decode HTML entities in the response text.
                    byte[] data = Encoding.UTF8.GetBytes(ctx.Request.HttpMethod + " " + body + " &lt;ok&gt;");
                    ctx.Response.OutputStream.Write(data, 0, data.Length);
                    ctx.Response.Close();
                }
            });
            try
            {
                DE_OperationResult get = HttpUtil.Get(url + "q");
                Assert.True(get.IsSuccess, get.ErrMsg);
                // A GET has an empty body, which is why there are two spaces between "GET" and
                // "<ok>".
                Assert.Equal("GET  <ok>", get.SuccessMsg);

                DE_OperationResult post = HttpUtil.Post(url, new Dictionary<string, string> { { "a", "x y&z" }, { "empty", "" }, { "b", "1" } });
                Assert.True(post.IsSuccess, post.ErrMsg);
                // Expected form encoding: the pair with an empty value is dropped, a space becomes
                // %20, "&" becomes %26, and the pairs are joined with "&".
                Assert.Equal("POST a=x%20y%26z&b=1 <ok>", post.SuccessMsg);

                // A 404 comes back as a failed result with the status in ErrMsg, and a malformed
                // URL as a failed result carrying the URI parse message. Neither throws.
                DE_OperationResult missing = HttpUtil.Get(url + "missing");
                Assert.False(missing.IsSuccess);
                Assert.Contains("404", missing.ErrMsg);

                DE_OperationResult bad = HttpUtil.Get("no url");
                Assert.False(bad.IsSuccess);
                Assert.StartsWith("Invalid URI", bad.ErrMsg);
            }
            finally
            {
                // Closing the listener also stops the serving task, because its pending GetContext
                // throws.
                listener.Close();
            }
        }

        [Fact]
        public void ApiConfigUtil_InitConfigure_ReadsApiSectionSettingsAndLoggers()
        {
            // Reads the apiSection section of the test's config file. The expected values below
            // come from that section and from appSettings.
            ApiConfigUtil.InitConfigure("apiSection");
            IApiConfig cfg = ApiConfigUtil.ApiConfig;

            // the section overrides appSettings; keys ignore case; values are trimmed
            Assert.Equal(50, cfg.GetApiSettingInt32("transferpagesize"));
            Assert.Equal("http://127.0.0.1:8080/", cfg.GetApiSettingString(ApiConfigUtil.SyncServerAppSetKey));
            Assert.Equal("main", cfg.GetApiSettingString("ServerName"));
            Assert.True(cfg.GetApiSettingBoolean("Enabled"));
            // The overloads that take a default return it when the key is absent.
            Assert.Equal(3, cfg.GetApiSettingInt32("Retries", 3));
            Assert.Equal("d", cfg.GetApiSettingString("Nope", "d"));

            // Logger settings from the same section: level INFO and ListOnly set. datalogger lists
            // SKU but not all, while exceptionlogger has a single item named all.
            Assert.Equal(LoggerLevel.INFO, cfg.Logger.Level);
            Assert.True(cfg.Logger.ListOnly);
            Assert.True(cfg.Logger.Contains("datalogger", "SKU"));
            Assert.False(cfg.Logger.Contains("DataLogger", "all"));
            Assert.Equal("all", cfg.GetLoggerItmes("exceptionlogger").Single().Name);

            // An unknown section name throws InvalidCastException and an empty one throws
            // ArgumentNullException; neither falls back to defaults.
            Assert.Throws<InvalidCastException>(() => ApiConfigUtil.InitConfigure("noSuchSection"));
            Assert.Throws<ArgumentNullException>(() => ApiConfigUtil.InitConfigure(""));
        }

        [Fact]
        public void DllModuleHelper_GetType_DllFile_RunObj_LoadsPlainAndGenericTypes()
        {
            List<string> msgs = new List<string>();
            string bin = AppDomain.CurrentDomain.BaseDirectory;

            // Loads a type by file path and full name with no generic arguments. The result must
            // be the very type the test already references, compared by its assembly-qualified
            // name.
            Type plain = DllModuleHelper.GetType_DllFile_RunObj(Path.Combine(bin, "Belnevan.CommonService2.dll"), "Belnevan.CommonService2.COMUtils", "", msgs.Add);
            Assert.Equal(typeof(Belnevan.CommonService2.COMUtils).AssemblyQualifiedName, plain.AssemblyQualifiedName);

            // For a nested generic type, "+" marks the nesting and "`1" marks one type parameter.
            // The third argument names the type argument, giving Holder<string>.
            Type generic = DllModuleHelper.GetType_DllFile_RunObj(Path.Combine(bin, "Tests.dll"), "Tests.CommonServiceTests+Holder`1", "System.String", msgs.Add);
            Assert.Equal(typeof(Holder<string>).AssemblyQualifiedName, generic.AssemblyQualifiedName);
            Assert.Empty(msgs);

            string missingFile = Path.Combine(bin, "NoSuchPart.dll");
            // A missing file gives null and one message through the callback, and that message
            // includes the path.
            Assert.Null(DllModuleHelper.GetType_DllFile_RunObj(missingFile, "X.Y", "", msgs.Add));
            Assert.Contains(missingFile, msgs.Single());

            Assert.Null(DllModuleHelper.GetType_DllFile_RunObj(Path.Combine(bin, "Belnevan.CommonService2.dll"), "Belnevan.CommonService2.NoSuchType", "", msgs.Add));
            // Two messages in total: one for the missing file and one for the missing type.
            Assert.Equal(2, msgs.Count);
        }

        [Fact]
        public void XmlConfigReader_Load_FromFileAndStream()
        {
            string file = Path.Combine(dir, "sample.xml");
            File.WriteAllText(file, "<XmlSample><Name>A1</Name><Qty>3</Qty></XmlSample>");

            // Load accepts either a path or an open stream, and both read the same file into the
            // fields.
            XmlSample fromFile = XmlConfigReader.Load<XmlSample>(file);
            Assert.Equal("A1", fromFile.Name);
            Assert.Equal(3, fromFile.Qty);

            using (Stream s = File.OpenRead(file))
            {
                Assert.Equal(3, XmlConfigReader.Load<XmlSample>(s).Qty);
            }
        }

        [Fact]
        public void EncodingHelper_Base64Md5UrlAndHtml()
        {
            Assert.Equal("仓库 A", EncodingHelper.Base64Decode(EncodingHelper.Base64Encode("仓库 A")));
            // The digest is expected as lowercase hex.
            Assert.Equal("900150983cd24fb0d6963f7d28e17f72", EncodingHelper.MD5Hash("abc"));
            // The expected encoding uses "+" for a space and lowercase percent escapes, with é
            // written as its two UTF-8 bytes.
            Assert.Equal("a+b%26%c3%a9", EncodingHelper.UrlEncode("a b&é"));
            Assert.Equal("a b&é", EncodingHelper.UrlDecode("a+b%26%c3%a9"));
            Assert.Equal("&lt;a&amp;b&gt;", EncodingHelper.HtmlEncode("<a&b>"));
            Assert.Equal("<a&b>", EncodingHelper.HtmlDecode("&lt;a&amp;b&gt;"));
        }
    }
}
