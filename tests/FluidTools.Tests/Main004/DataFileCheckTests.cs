using System;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Security.Cryptography;
using GalriVia;
using Xunit;

namespace FluidTools.Tests.Main004
{
    // The start's check of the program's data files (MainFrame's IntegrityCheckDoWork, which the start runs in the background;
    // a failed check ends the program).
    public class DataFileCheckTests
    {
        private static bool Check(string inst)
        {
            string old = SharedResources.inst_path;
            SharedResources.inst_path = inst;
            try
            {
                var frame = (MainFrame)FormatterServices.GetUninitializedObject(typeof(MainFrame));
                var e = new DoWorkEventArgs(null);
                typeof(MainFrame).GetMethod("IntegrityCheckDoWork", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(frame, new object[] { null, e });
                return (bool)e.Result;
            }
            finally
            {
                SharedResources.inst_path = old;
            }
        }

        [Fact]
        public void TheDataFilesMustMatchTheirSumWhenOneIsShipped()
        {
            string inst = Path.Combine(Path.GetTempPath(), "m4datacheck" + Guid.NewGuid().ToString("N"));
            string db = Path.Combine(inst, "db");
            Directory.CreateDirectory(db);
            try
            {
                File.WriteAllText(Path.Combine(db, "a.db"), "one");
                File.WriteAllText(Path.Combine(db, "b.db"), "two");
                Assert.True(Check(inst));

                byte[] sum = new byte[16];
                using (MD5 md5 = MD5.Create())
                {
                    foreach (string name in new[] { "a.db", "b.db" })
                    {
                        byte[] h = md5.ComputeHash(File.ReadAllBytes(Path.Combine(db, name)));
                        for (int i = 0; i < 16; i++) sum[i] ^= h[i];
                    }
                }
                File.WriteAllText(Path.Combine(db, "guid_fd.db"), BitConverter.ToString(sum).Replace("-", ""));
                Assert.True(Check(inst));

                File.WriteAllText(Path.Combine(db, "b.db"), "changed");
                Assert.False(Check(inst));
            }
            finally
            {
                Directory.Delete(inst, true);
            }
        }
    }
}
