/*
 * Fuzzy word search. For each search item it scans a word list and returns up to max_result
 * entries, each a zero-padded three-digit score, a space and the word, highest first. Both
 * SearchItems overloads set the instance state through Init: the word list, the items, a rate of
 * 90 and the tables chosen by german = true. Index ranges then go to searchdata, whose Search
 * scores prefix and substring hits directly and other words through a recursive Compare that
 * caches partial scores per searchdata. The file-based overload splits the list across thread-pool
 * work items that share this instance and its static reject table under a lock, and waits for all
 * of them.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Threading;
using System.IO;
using System.ComponentModel;

namespace GalriVia
{
    /// SimSearch Dictionary 検索ライブラリ (the fuzzy word matcher the symbol and catalogue searches
    /// create as SimSearch)
    public partial class SimSearch : IDisposable
    {
        //==================================================================================================================================
        #region 構造体及びグローバル変数
        //==================================================================================================================================

        private struct cval
        {
            /// <summary>
            /// An entry pairing two character sequences of up to four characters (c1, ca2 to ca4
            /// and c2, cb2 to cb4) with a byte score. Compare matches an entry in either
            /// orientation, and a val of 0 marks an empty slot that ends a probe.
            /// </summary>
            public char c1, ca2, ca3, ca4;
            public char c2, cb2, cb3, cb4;
            public byte val;
            public cval(int _c1, int _ca2, int _ca3, int _ca4, int _c2, int _cb2, int _cb3, int _cb4, byte v)
            {
                c1 = (char)_c1;
                ca2 = (char)_ca2;
                ca3 = (char)_ca3;
                ca4 = (char)_ca4;
                c2 = (char)_c2;
                cb2 = (char)_cb2;
                cb3 = (char)_cb3;
                cb4 = (char)_cb4;
                val = v;
            }
        }

        //ゴミを排除ＤＢ
        private static Dictionary<ulong, bool> Nogoods_d = new Dictionary<ulong, bool>();    // ドイツ語用
        /// <summary>
        /// Reject sets keyed by the packed leading characters of two strings. Compare adds a key
        /// when no pairing of those prefixes scores above zero, and for a known key it skips direct
        /// prefix scoring. The sets are static, so their entries persist across searches and
        /// instances until cleared.
        /// </summary>
        private static Dictionary<ulong, bool> Nogoods_e = new Dictionary<ulong, bool>();    // 英語用

        //１バイト文字データ通常用
        private static byte[,] pval_e = null;
        /// <summary>
        /// Score table for two single characters, indexed by their low bytes as [first side, second
        /// side].
        /// </summary>
        private static byte[,] pval_d = null;

        //２バイト文字データ通常用
        private static cval[] cv_d = null;
        /// <summary>
        /// Probe tables for longer prefixes. Compare starts at (a * b) % 64013 over the two packed
        /// prefixes and walks forward until it reaches an entry with val 0.
        /// </summary>
        private static cval[] cv_e = null;

        //==================================================================================================================================
        #endregion
        //==================================================================================================================================

        string[] Dictionary;
        string[] SIs;
        /// <summary>
        /// Percentage threshold. Search keeps a fuzzy match whose score reaches it, and Compare
        /// prunes branches that cannot reach SIM_RATE times the item length, since an exact match
        /// scores 100 per character.
        /// </summary>
        int SIM_RATE = 85;
        Dictionary<ulong, bool> Nogoods = new Dictionary<ulong, bool>();
        byte[,] pval = pval_d;
        /// <summary>
        /// Cancellation source polled by every searchdata. It is locked because several work items
        /// poll the same object.
        /// </summary>
        BackgroundWorker bw;
        cval[] cv;

        public SimSearch()
        {
            Initialize();
        }

        /// <summary>
        /// Must run before any searchdata is created, because searchdata reads the list, the items,
        /// the rate, the tables and the cancellation source through this instance.
        /// </summary>
        private void Init(string[] dic, string[] search_items, int sim, bool german, BackgroundWorker cancel_flag)
        {
            Dictionary = dic;
            SIM_RATE = sim;
            if (german)         //ドイツ語
            {
                Nogoods = Nogoods_d;
                pval = pval_d;
                cv = cv_d;
            }
            else                //英語
            {
                Nogoods = Nogoods_e;
                pval = pval_e;
                cv = cv_e;
            }
            SIs = search_items;
            bw = cancel_flag;

        }

        ~SimSearch()
        {
            Dispose();
        }

        public void Dispose()
        {
            try
            {
                Dictionary = null;
                SIM_RATE = 85;
                SIs = null;
                bw = null;
                // After Init, Nogoods refers to one of the static tables, so clearing it empties
                // that table for every instance. The lock is the same one Compare takes.
                lock (Nogoods)
                {
                    Nogoods.Clear();
                }
            }
            catch
            { }
        }

        //類似単語を検索
        public string[][] SearchItems(string[] dictionary, string[] search_list, int max_result)
        {
            // Rate 90 and the german = true tables are used whatever the caller passes, with a new
            // BackgroundWorker as the cancellation source. Items are used as given, without the
            // upper-casing that the file-based overload applies.
            Init(dictionary, search_list, 90, true, new BackgroundWorker());
            // One searchdata covers the whole list, from 0 to Length - 1. With an empty list, end
            // is -1 and the scan loop does not run.
            searchdata sd = new searchdata(this, 0, dictionary.Length - 1);
            List<string>[] results_tmp = sd.Search();
            string[][] results = new string[results_tmp.Length][];

            for (int i = 0; i < results_tmp.Length; i++)
            {
                // Entries begin with a zero-padded score, so sorting the strings orders them by
                // score. Dropping the first Count - max_result entries keeps the highest, and
                // Reverse puts the best first. For example, 5 hits with max_result 3 keep the last
                // three after sorting.
                results_tmp[i].Sort();
                //結果件数が指定件数より多い場合は絞込む
                if (results_tmp[i].Count > max_result)
                {
                    results_tmp[i].RemoveRange(0, results_tmp[i].Count - max_result);
                }
                results_tmp[i].Reverse();
                results[i] = results_tmp[i].ToArray();
            }

            return results;
        }

        //類似単語を検索
        //マルチスレッド処理に対応
        public string[][] SearchItems(string dic_file, string[] search_list, int max_result, BackgroundWorker cancelflag)
        {
            try
            {
                //音声単語は検索用に大文字に変換
                List<string> SIs_tmp = new List<string>(search_list.Length);
                foreach (string item in search_list)
                {
                    string tmp = item.ToUpperInvariant();
                    SIs_tmp.Add(tmp);
                }
                string[] SIs = SIs_tmp.ToArray();

                //スレッドプールの最小スレッド数の取得
                int n_CPU;
                int n_IO;
                ThreadPool.GetMinThreads(out n_CPU, out n_IO);
                //スレッド数が少ない場合は増強
                n_CPU = n_CPU > 8 ? n_CPU : n_CPU * 2;
                if (n_CPU > 64)
                {
                    n_CPU = 64;
                }

                //処理用データの作成
                DataStructForSearch[] data = new DataStructForSearch[n_CPU];
                // Reads one word per line, decoded with Encoding.Default. The words are compared
                // as read, while the items were upper-cased above.
                string[] dictionary = File.ReadAllLines(dic_file, System.Text.Encoding.Default);
                Init(dictionary, SIs, 90, true, cancelflag);
                for (int i = 0; i < n_CPU; i++)
                {
                    DataStructForSearch d = new DataStructForSearch();
                    data[i] = d;
                    // Ranges are split by integer division, and the last range takes the
                    // remainder. For example, 103 words over 8 items gives 12 each (0 to 11, 12 to
                    // 23, and so on), with the last covering 84 to 102. With fewer words than
                    // items, every range but the last is empty (end = start - 1).
                    d.start = i * (dictionary.Length / n_CPU);
                    if (i == n_CPU - 1)
                    {
                        d.end = dictionary.Length - 1;
                    }
                    else
                    {
                        d.end = d.start + dictionary.Length / n_CPU - 1;
                    }

                    d.Results = null;
                    d.sss = this;
                }

                AutoResetEvent[] events = new AutoResetEvent[data.Length];
                int cnt = 0;

                //作成したデータをスレッドプールで実行する
                foreach (DataStructForSearch d in data)
                {
                    // Each work item builds its own searchdata, so the memo tables are per thread,
                    // but all items share this instance. Each item's event is collected for the
                    // wait below.
                    ThreadPool.QueueUserWorkItem(new WaitCallback(searchmulti), d);
                    events[cnt++] = d.are;
                }

                //全てのスレッドの処理が終わったことを確認する
                try
                {
                    WaitHandle[] handles = events;
                    // Blocks until every item has set its event, which searchmulti does even after
                    // a failure. Any exception from the wait returns null.
                    WaitHandle.WaitAll(handles);
                }
                catch
                {
                    return null;
                }

                //キャンセルを押した場合はnullを返す
                if (cancelflag.CancellationPending)
                {
                    return null;
                }

                //処理結果を取りまとめる
                List<string>[] results_tmp = new List<string>[SIs.Length];
                for (int i = 0; i < SIs.Length; i++)
                {
                    results_tmp[i] = new List<string>();
                }

                // Per-item lists are concatenated for each search item. An item whose search threw
                // has null Results, which makes this loop throw, and the outer catch then returns
                // null.
                for (int j = 0; j < n_CPU; j++)
                {
                    for (int i = 0; i < SIs.Length; i++)
                    {
                        results_tmp[i].AddRange(data[j].Results[i]);
                    }
                }

                string[][] results = new string[results_tmp.Length][];

                for (int i = 0; i < results_tmp.Length; i++)
                {
                    results_tmp[i].Sort();
                    //結果件数が指定件数より多い場合は絞込む
                    if (results_tmp[i].Count > max_result)
                    {
                        results_tmp[i].RemoveRange(0, results_tmp[i].Count - max_result);
                    }
                    results_tmp[i].Reverse();
                    results[i] = results_tmp[i].ToArray();
                }

                return results;
            }
            catch
            {
            }

            return null;
        }

        //マルチスレッド用の検索関数
        private static void searchmulti(object TreadArgs)
        {
            // Runs on a pool thread. The catch takes every exception, so the Set after it always
            // releases the waiting thread, with Results null on failure.
            DataStructForSearch dst = (DataStructForSearch)TreadArgs;
            try
            {
                searchdata sd = new searchdata(dst.sss, dst.start, dst.end);
                List<string>[] result = sd.Search();
                dst.Results = result;
            }
            catch
            {
                dst.Results = null;
            }
            dst.are.Set();
        }

        /// <summary>
        /// 類似単語検索用クラス
        /// </summary>
        private partial class searchdata
        {
            /// <summary>
            /// 捜索開始インデクス
            /// </summary>
            private int start;
            /// <summary>
            /// 捜索最終インデクス
            /// </summary>
            private int end;

            /// <summary>
            /// 検索単語の文字数
            /// </summary>
            private int n_sp2;

            /// <summary>
            /// 類似単語検索スレットデータ
            /// </summary>
            private SimSearch sss;

            /// <summary>
            /// ハッシュ生成用データ
            /// </summary>
            private int[] hashval = new int[65536];

            /// <summary>
            /// 合致度テーブル
            /// </summary>
            private cval_t[] susp = new cval_t[65536];

            /// <summary>
            /// ハッシュ用カウンタ
            /// </summary>
            private int n_hash = 0;

            /// <summary>
            /// SIのバイト数
            /// </summary>
            private const int SIs_BIN_MAX = 4;

            /// <summary>
            /// 比較結果データ
            /// </summary>
            public struct cval_t
            {
                /// <summary>
                /// 計算予定値＋１（結果参照済みの場合はゼロが入る）
                /// </summary>
                public float v32;
                /// <summary>
                /// 合致度（０～１００００ｘ文字数）
                /// </summary>
                public float r;
            }

            /// <summary>
            /// 比較対象データコンストラクタ
            /// </summary>
            public searchdata(SimSearch s, int st, int en)
            {
                sss = s;
                start = st;
                end = en;
            }

            //合致度計算
            private unsafe float Compare(char* sp1, int l1, char* sp2, int l2, float b_val, int sb1, int sb2, int hval)
            {
                // Returns the best score for matching sp1 of length l1 against sp2 of length l2,
                // roughly 100 per matched character of sp1. b_val is the score already earned
                // before this call, sb1 and sb2 are the offsets already consumed on each side, and
                // hval is the cache slot for this call.
                float max_val = 0;

                // At most four leading characters per side are combined, because each is reduced
                // to 8 bits and four fit into one 32-bit value.
                int cc = 4;	//チェックする文字数
                if (cc > l1)
                {
                    cc = l1;
                }
                int cd = 4;	//チェックする文字数
                if (cd > l2)
                {
                    cd = l2;
                }

                //整合性判断
                unsafe
                {
                    char* pc1 = sp1;
                    ulong allR = (ulong)*pc1++;
                    for (int i = 1; i < cc; i++)
                    {
                        allR = (allR << 8) + (ulong)(*pc1++ & 0xff);
                    }
                    pc1 = sp2;
                    ulong allR2 = (ulong)*pc1++;
                    for (int i = 1; i < cd; i++)
                    {
                        allR2 = (allR2 << 8) + (ulong)(*pc1++ & 0xff);
                    }

                    // The two packed prefixes form one 64-bit reject key. For example, "AB"
                    // against "AC" packs to 0x4142 and 0x4143, giving the key 0x0000414200004143.
                    ulong all = (allR << 32) | allR2;
                    bool isNogood;
                    // The reject table is shared by every work item, so each lookup and insert is
                    // locked.
                    lock (sss.Nogoods)
                    {
                        isNogood = sss.Nogoods.ContainsKey(all);
                    }
                    if (!isNogood)  //ゴミ以外
                    {
                        bool flg_nogoods = true;
                        //前部分一致チェック
                        for (int l_c = cc; l_c > 0; l_c--)
                        {
                            //後部一致チェック
                            int rest_l = l1 - l_c;  //s1に後部分が何文字残っているか

                            unsafe
                            {
                                // sp1_v packs the first l_c characters of sp1 by their low bytes,
                                // while c5, c4, c3 and c2 keep them at full width, zero past l_c,
                                // for matching cv entries.
                                char* pc = sp1;
                                uint sp1_v = (uint)*pc++ & (uint)0xff;
                                for (int i1 = 1; i1 < l_c; i1++)
                                {
                                    sp1_v = (sp1_v << 8) + ((uint)*pc++ & 0xff);
                                }
                                pc = sp1;
                                int c5 = *pc++;
                                int c4;
                                if (l_c >= 2)
                                {
                                    c4 = *pc++;
                                }
                                else
                                {
                                    c4 = 0;
                                }
                                int c3;
                                if (l_c >= 3)
                                {
                                    c3 = *pc++;
                                }
                                else
                                {
                                    c3 = 0;
                                }
                                int c2;
                                if (l_c >= 4)
                                {
                                    c2 = *pc;
                                }
                                else
                                {
                                    c2 = 0;
                                }

                                // Every prefix length of sp2 from cd down to 1 is tried against
                                // the current sp1 prefix, so a run of l_c characters may be
                                // matched to a run of a different length.
                                for (int r_l_c = cd; r_l_c > 0; r_l_c--)
                                {
                                    float c_val = 0;

                                    pc = sp2;
                                    uint sp2_v = (uint)*pc++ & (uint)0xff;
                                    for (int i1 = 1; i1 < r_l_c; i1++)
                                    {
                                        sp2_v = (sp2_v << 8) + ((uint)*pc++ & 0xff);
                                    }
                                    // Identical packed prefixes score 100 per character of sp1.
                                    // Otherwise two single characters are scored from pval, and
                                    // anything longer is looked up in cv.
                                    if (sp1_v == sp2_v)     //一致
                                    {
                                        c_val = 100 * l_c;
                                    }
                                    else if ((sp1_v < 256) && (sp2_v < 256))    //１バイト文字の場合
                                    {
                                        c_val = sss.pval[sp1_v, sp2_v];
                                    }
                                    else        //２バイトコードを含む場合
                                    {
                                        //２バイト文字データ取りだし
                                        uint pos = (sp1_v * sp2_v) % 64013;
                                        if (sss.cv[pos].val > 0)
                                        {
                                            pc = sp2;
                                            int r5 = *pc++;
                                            int r4 = '\x0';
                                            int r3 = '\x0';
                                            int r2 = '\x0';
                                            if (r_l_c >= 2)
                                            {
                                                r4 = *pc++;
                                            }
                                            if (r_l_c >= 3)
                                            {
                                                r3 = *pc++;
                                            }
                                            if (r_l_c >= 4)
                                            {
                                                r2 = *pc;
                                            }

                                            for (; sss.cv[pos].val > 0; pos++)
                                            {
                                                cval cv_c = sss.cv[pos];
                                                if ((cv_c.c1 == c5) && (cv_c.ca2 == c4)
                                                    && (cv_c.ca3 == c3) && (cv_c.ca4 == c2)
                                                    && (cv_c.c2 == r5) && (cv_c.cb2 == r4)
                                                    && (cv_c.cb3 == r3) && (cv_c.cb4 == r2))
                                                {
                                                    c_val = cv_c.val * l_c;
                                                    break;
                                                }
                                                else if ((cv_c.c2 == c5) && (cv_c.cb2 == c4)
                                                         && (cv_c.cb3 == c3) && (cv_c.cb4 == c2)
                                                         && (cv_c.c1 == r5) && (cv_c.ca2 == r4)
                                                         && (cv_c.ca3 == r3) && (cv_c.ca4 == r2))
                                                {
                                                    c_val = cv_c.val * l_c;
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                    // Any positive score clears flg_nogoods, so the key is
                                    // recorded as a reject only when no pairing of these prefixes
                                    // scored.
                                    if (c_val > 0)
                                    {
                                        flg_nogoods = false;
                                    }

                                    if (rest_l > 0)		//まだ比較する文字が残っている時
                                    {
                                        int r_l = l2 - r_l_c;	//sp2に後ろ部分が何文字残っているか 
                                        if (r_l > 0)
                                        {
                                            //2つのポイントの、終了～開始ポイント間隔が４以上離れないかチェック
                                            //起点から４以上離れていたらスペル成立なし
                                            if (Math.Abs((sb1 + l_c) - (sb2 + r_l_c)) <= 4)
                                            {
                                                // The cache slot is keyed by the remaining lengths,
                                                // rest_l shifted up by 8 and r_l in the low byte;
                                                // both suffixes run to the end of their strings. An
                                                // entry is reused when it was stored with a base of
                                                // at least b_val. r holds the score plus 1, hence
                                                // the subtraction.
                                                int hashval2 = ((rest_l << 8) | r_l) % 65536;
                                                if (susp[hashval2].v32 >= b_val + 1)
                                                {
                                                    c_val += susp[hashval2].r * 1.0f - 1.0f;
                                                }
                                                else
                                                {
                                                    // Recurses only if the score so far plus 100 for
                                                    // every remaining character of sp1 can still reach
                                                    // SIM_RATE * n_sp2. For example, with n_sp2 = 5 and
                                                    // a rate of 90 the target is 450; with b_val 200,
                                                    // c_val 100 and rest_l 1 the bound is 400, so the
                                                    // suffix is skipped.
                                                    if ((b_val + c_val + rest_l * 100) >= sss.SIM_RATE * n_sp2)
                                                    {
                                                        // The recursion carries b_val + c_val as its base
                                                        // and advances both offsets by the lengths just
                                                        // consumed.
                                                        c_val += Compare(sp1 + l_c, rest_l, sp2 + r_l_c, r_l, b_val + c_val, sb1 + l_c, sb2 + r_l_c, hashval2);
                                                    }
                                                }
                                            }
                                        }
                                    }

                                    if (c_val > max_val)
                                    {
                                        max_val = c_val;
                                    }
                                }
                            }
                        }
                        if (flg_nogoods)
                        {
                            // The key is stored only after every prefix pairing has been tried
                            // without any positive score.
                            lock (sss.Nogoods)
                            {
                                sss.Nogoods[all] = true;
                            }
                        }
                    }
                    else
                    {
                        //前部分一致チェック
                        for (int l_c = cc; l_c > 0; l_c--)
                        {
                            //後部一致チェック
                            int rest_l = l1 - l_c;	//s1に後部分が何文字残っているか
                            // For a known reject key no prefix is scored directly. Only suffix
                            // splits are explored, and their score replaces c_val, so the result
                            // is the best suffix score alone; pruning uses b_val without a prefix
                            // score.
                            if (rest_l > 0)		//まだ比較する文字が残っている時
                            {
                                for (int r_l_c = cd; r_l_c > 0; r_l_c--)
                                {
                                    float c_val = 0;

                                    int r_l = l2 - r_l_c;	//sp2に後ろ部分が何文字残っているか 
                                    if (r_l > 0)
                                    {
                                        //2つのポイントの、終了～開始ポイント間隔が４以上離れないかチェック
                                        //起点から４以上離れていたらスペル成立なし
                                        if (Math.Abs((sb1 + l_c) - (sb2 + r_l_c)) <= 4)
                                        {
                                            int hashval2 = ((rest_l << 8) | r_l) % 65536;
                                            if (susp[hashval2].v32 >= b_val + 1)
                                            {
                                                c_val = susp[hashval2].r * 1.0f - 1.0f;
                                            }
                                            else
                                            {
                                                if ((b_val + rest_l * 100) >= sss.SIM_RATE * n_sp2)
                                                {
                                                    c_val = Compare(sp1 + l_c, rest_l, sp2 + r_l_c, r_l, b_val, sb1 + l_c, sb2 + r_l_c, hashval2);
                                                }
                                            }
                                            if (c_val > max_val)
                                            {
                                                max_val = c_val;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // This call's best score is cached under hval unless a value computed from an
                    // equal or higher base is already there. hashval records the slot so Search
                    // can clear it after the current word.
                    if (susp[hval].v32 < b_val + 1)	//比較途中で比較途中の点に比較済みの発見
                    {
                        hashval[n_hash++] = hval;
                        susp[hval].v32 = b_val + 1;		//ビット容量を取るのでビット演算をさける
                        susp[hval].r = max_val + 1;
                    }
                }

                return max_val;
            }

            /// <summary>
            /// 類似単語の検索処理
            /// </summary>
            public List<string>[] Search()
            {
                // Holds one result list per search item, in the order of SIs.
                List<string>[] Result = new List<string>[sss.SIs.Length];
                int count = 0;

                foreach (string si_org in sss.SIs)
                {
                    List<string> results = new List<string>();
                    n_sp2 = si_org.Length;
                    // Items of two characters or fewer get an empty result list.
                    if (n_sp2 > 2)
                    {
                        for (int i = start; i <= end; i++)
                        {
                            // Resetting n_hash per word limits the cache slots cleared below to
                            // those this word touched.
                            n_hash = 0;
                            // Cancellation is polled at every index divisible by 100. Returning
                            // null discards the results of all items for this range.
                            if (i % 100 == 0)
                            {
                                lock (sss.bw)
                                {
                                    if (sss.bw.CancellationPending)
                                    {
                                        return null;
                                    }
                                }
                            }

                            string str = sss.Dictionary[i];
                            //比較単語の接頭語１
                            if (str.StartsWith(si_org))
                            {
                                // A prefix match scores 100 minus one point per five extra
                                // characters; for example, an item of 4 in a word of 14 gives 98.
                                // A match that is contained but not a prefix starts from 95.
                                // Neither kind is checked against SIM_RATE.
                                float val = 100 - ((str.Length - si_org.Length) / 5.0f);
                                results.Add(String.Format("{0:D3} {1}", (int)Math.Floor(val), str));
                            }
                            //比較単語の接頭語２
                            else if (str.Contains(si_org))
                            {
                                float val = 95 - ((str.Length - si_org.Length) / 5.0f);
                                results.Add(String.Format("{0:D3} {1}", (int)Math.Floor(val), str));
                            }
                            else
                            {
                                // Other words are compared only when the item is at most twice the
                                // word's length (SIs_BIN_MAX / 2 = 2); for example, an item of 9
                                // skips words of 4. The fuzzy score then loses one point per five
                                // characters of length difference.
                                if (si_org.Length <= (str.Length * (SIs_BIN_MAX / 2)))
                                {
                                    // The two-argument Compare gives the match on the 0..100
                                    // scale SIM_RATE uses.
                                    float val = Compare(si_org, str) - Math.Abs(str.Length - si_org.Length) / 5.0f;
                                    if (val >= sss.SIM_RATE)
                                    {
                                        results.Add(String.Format("{0:D3} {1}", (int)Math.Floor(val), str));
                                    }

                                    // Clears the cache slots recorded for this word so that the
                                    // next word starts from zeroed cval_t entries.
                                    for (; n_hash >= 0; n_hash--)
                                    {
                                        susp[hashval[n_hash]] = new cval_t();	//リセット
                                    }
                                }
                            }
                        }
                    }
                    // The list is stored even when empty, so Result has one entry per search item.
                    Result[count++] = results;
                }

                return Result;
            }
        }

        /// <summary>
        /// マルチスレッド処理用クラス
        /// </summary>
        private class DataStructForSearch
        {
            /// <summary>
            /// 検索処理に割り当てられたインデクス：start
            /// </summary>
            public int start;
            /// <summary>
            /// 検索処理に割り当てられたインデクス：end
            /// </summary>
            public int end;
            /// <summary>
            /// SimSearchクラス
            /// </summary>
            public SimSearch sss;

            /// <summary>
            /// スレッド終了通知用のオブジェクト
            /// </summary>
            public AutoResetEvent are = new AutoResetEvent(false);
            /// <summary>
            /// 検索結果（類似単語一覧）
            /// </summary>
            public List<string>[] Results;
        }
    }
}
