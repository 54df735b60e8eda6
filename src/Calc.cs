/*
 * Computes Japanese calendar data for one Gregorian date: weekday, public holidays, the day's
 * stem-branch name, the lunisolar date with its rokuyo, solar terms, zassetsu, sekku, solar and
 * lunar longitude, and moon age. The constructor only stores the date and an option string. dbl_jd
 * is never assigned inside Calc, so the caller must set it, using gc_to_jd's day number, before
 * calling the get_* methods that read it. Those methods fill the public output fields, and
 * disp_cal then prints the fields picked by the option letters. At the core, get_longitude_sun and
 * get_longitude_moon evaluate periodic series. calc_last_nibun_chu and calc_saku iterate on these
 * series to find when the sun reaches a given longitude and when the moon catches the sun; their
 * results feed calc_sekki24, calc_oc and the equinox holidays. Every method except the constructor
 * catches its own exceptions and prints them to the console; methods that return a value then
 * return a fallback.
 */
using System;
using System.Collections;

namespace Calendar {
	//------------------------------------------------------------
	// 天文計算
	//------------------------------------------------------------
	class Calc {
		public const double PI = 3.141592653589793;
		public const double K = 0.017453292519943295;	// PI/180.0,度からラジアンへの変換係数
		//------------------------------------------------------------
		// 入力値
		//------------------------------------------------------------
		// オプション
		private string option;
		// 太陽暦日付
		private int gc_year;	// 太陽暦年
		private int gc_month;	// 太陽暦月
		private int gc_day;	// 太陽暦日
		//------------------------------------------------------------
		// 曜日
		string[] ary_yobi = new string[] { "日", "月", "火", "水", "木", "金", "土" };
		// 祝日・休日
		int[,] ary_holiday_val = new int[,] { { 0, 1, 1, 99 },
												{ 1, 1, 99, 21 },
												{ 2, 2, 11, 99 },
												{ 3, 3, 99, 80 },
												{ 4, 4, 29, 99 },
												{ 5, 5, 3, 99 },
												{ 6, 5, 4, 99 },
												{ 7, 5, 5, 99 },
												{ 8, 7, 99, 31 },
												{ 9, 9, 99, 31 },
												{ 10, 9, 99, 81 },
												{ 11, 10, 99, 21 },
												{ 12, 11, 3, 99 },
												{ 13, 11, 23, 99 },
												{ 14, 12, 23, 99 },
												{ 90, 99, 99, 99 },
												{ 91, 99, 99, 99 }};
		/// <summary>
		/// Names are matched to ary_holiday_val by row. Column 0 is the id stored for a match,
		/// column 1 the month (99 for none), column 2 a fixed day (99 for none), and column 3 a
		/// rule code: 21 second Monday, 31 third Monday, 80 spring equinox, 81 autumn equinox. Rows
		/// 90 and 91 have month 99, so get_holiday never generates them from the table. They let
		/// ids 90 and 91 from its later steps find 国民の休日 and 振替休日.
		/// </summary>
		string[] ary_holiday = new string[] { "元日", "成人の日", "建国記念の日", "春分の日", "昭和の日",
											"憲法記念日", "みどりの日", "こどもの日", "海の日",
											 "敬老の日", "秋分の日", "体育の日", "文化の日",
											 "勤労感謝の日", "天皇誕生日", "国民の休日", "振替休日" };
		//------------------------------------------------------------
		// 十干・十二支
		string[] ary_kan = new string[] { "甲", "乙", "丙", "丁", "戊", "己", "庚", "辛", "壬", "癸" };
		/// <summary>
		/// get_kanshi pairs index ii with ary_kan[ii % 10] and ary_shi[ii % 12]. Because the least
		/// common multiple of 10 and 12 is 60, the 60 pairs are all distinct.
		/// </summary>
		string[] ary_shi = new string[] { "子", "丑", "寅", "卯", "辰", "巳", "午", "未", "申", "酉", "戌", "亥" };
		// 六曜
		string[] ary_rokuyo = new string[] { "大安", "赤口", "先勝", "友引", "先負", "仏滅" };
		// 二十四節気,黄経15度刻み
		string[] ary_sekki24 = new string[] { "春分", "清明", "穀雨", "立夏", "小満", "芒種", "夏至", "小暑", "大暑",
											"立秋", "処暑", "白露", "秋分", "寒露", "霜降", "立冬", "小雪",
											"大雪", "冬至", "小寒", "大寒", "立春", "雨水", "啓蟄" };

		// 節句
		int[,] ary_sekku_val = new int[,] { { 1, 7 }, { 3, 3 }, { 5, 5 }, { 7, 7 }, { 9, 9} };
		/// <summary>
		/// Names align by row with the (month, day) pairs in ary_sekku_val.
		/// </summary>
		string[] ary_sekku = new string[] { "人日", "上巳", "端午", "七夕", "重陽" };
		/// <summary>
		/// The index is the kbn1 or kbn2 value (0 to 17) chosen in get_zassetsu.
		/// </summary>
		string[] ary_zassetsu = new string[] { "節分", "彼岸入(春)", "彼岸(春)", "彼岸明(春)", "社日(春)",
											 "土用入(春)", "八十八夜", "入梅", "半夏生", "土用入(夏)",
											 "二百十日", "二百二十日", "彼岸入(秋)", "彼岸(秋)",
											 "彼岸明(秋)", "社日(秋)", "土用入(秋)", "土用入(冬)" };
		//------------------------------------------------------------
		// 出力値
		//------------------------------------------------------------
		public string str_yobi;	// 曜日
		public string str_holiday;	// 休日・祝日? 無祝日はnull
		/// <summary>
		/// This is the day number gc_to_jd gives for local midnight; gc_to_jd(2000, 1, 1, 0, 0, 0)
		/// gives 2451544, half a day below the astronomical Julian date that disp_cal prints.
		/// get_yobi, get_kanshi, get_old_calendar, get_sekki24 and get_zassetsu read it;
		/// get_holiday and get_sekku use the stored date instead.
		/// </summary>
		public double dbl_jd;	// ユリウス日
		public string str_kanshi;	// 干支
		public int[] int_oc;	// 旧暦  [0]年,[1]閏月, [2]月,[3]日
		public string str_rokuyo;	// 六曜
		public string str_sekki24;	// 二十四節気 無節気はnull
		public string str_zassetsu;	// 雑節
		public string str_sekku;	// 節句
		public double dbl_kokei_sun;	// 太陽の黄経[0,360)
		public double dbl_kokei_moon;	// 月の黄経[0,360)
		public double dbl_moon_age;	// 月齢
		//------------------------------------------------------------
		// メソッド
		//------------------------------------------------------------
		// コンストラクタ
		public Calc(int date_y, int date_m, int date_d, string opt) {
			// Only stores the inputs. The date fields are read directly only by get_holiday,
			// get_sekku and disp_cal, and option only by disp_cal.
			option = opt;
			gc_year = date_y;
			gc_month = date_m;
			gc_day = date_d;
		}
		//---
		// 曜日の算出
		public void get_yobi() {
			// The index runs from 0 for Sunday, matching the order of ary_yobi.
			try {
				// ユリウス日から曜日を算出
				int yobi = calc_yobi(dbl_jd);
				// 曜日文字に変換
				str_yobi = ary_yobi[yobi];
			}
			catch (System.Exception e) {
				Console.WriteLine("[例外発生]");
				Console.WriteLine(e.StackTrace); Console.WriteLine(e.Message);
			}
		}
		//---
		// 祝日・休日の算出
		public void get_holiday() {
			double wk;	// ユリウス日 一時領域
			double wk_ans;	// ユリウス日 計算結果返却
			int yobi_wk;	// 曜日
			int wk2;	// 該当日の日
			int[] ary_chk_wk;	// [0]月,[1]日,[2]祝日識別,[3]jd,[4]曜日
			// Every list element is an int[5] of {month, day, id, day number, weekday}. After each
			// step the list is copied into a rectangular array with the same columns so later
			// steps can index rows.
			System.Collections.ArrayList list_kyujitsu = new ArrayList();	// 国民の休日リスト
			System.Collections.ArrayList list_furikae = new ArrayList();	// 振替休日リスト
			System.Collections.ArrayList list_kokumin = new ArrayList();	// 基本休日リスト

			try {
				int ii, jj, kk;
				//------------------------------------------------------------
				// 1. 基本休日を求める(元日から勤労感謝の日,天皇誕生日)休日リストを作成
				//------------------------------------------------------------
				for (ii = 0; ii < ary_holiday.Length; ii++) {
					// Rows are visited in table order, which is month order. Within September the
					// third Monday (15th to 21st) is added before the equinox. Step 2 compares
					// neighbouring rows and step 3 looks at the rows after a Sunday, so both
					// depend on this order.
					if (ary_holiday_val[ii, 1] != 99) {	// 月指定の基本休日
						if (ary_holiday_val[ii, 2] != 99) {	// 日固定の基本休日
							wk = gc_to_jd(gc_year, ary_holiday_val[ii, 1], ary_holiday_val[ii, 2], 0, 0, 0);
							yobi_wk = calc_yobi(wk);
							ary_chk_wk = new int[5] { ary_holiday_val[ii, 1], ary_holiday_val[ii, 2], ary_holiday_val[ii, 0], (int)(wk), yobi_wk };
							//休日リストに追加
							list_kokumin.Add(ary_chk_wk);
						}
						else if (ary_holiday_val[ii, 3] == 21) {	// 第二月曜日の基本休日
							//8->14日の中から月曜日を探す
							for (jj = 8; jj < 15; jj++) {
								//ユリウス日に変換,各月の該当日を見る
								wk = gc_to_jd(gc_year, ary_holiday_val[ii, 1], jj, 0, 0, 0);
								//曜日を求める
								yobi_wk = calc_yobi(wk);
								// Exactly one of any seven consecutive days is a Monday, so each
								// second-Monday rule adds exactly one row.
								if (yobi_wk == 1) {	//該当日が月曜日。
									ary_chk_wk = new int[5] { ary_holiday_val[ii, 1], jj, ary_holiday_val[ii, 0], (int)(wk), 1 };
									//休日リストに追加
									list_kokumin.Add(ary_chk_wk);
								}
							}
						}
						else if (ary_holiday_val[ii, 3] == 31) {	// 第三月曜日の基本休日
							//15->21日の中から月曜日を探す
							for (jj = 15; jj < 22; jj++) {
								//ユリウス日に変換,各月の該当日を見る
								wk = gc_to_jd(gc_year, ary_holiday_val[ii, 1], jj, 0, 0, 0);
								//曜日を求める
								yobi_wk = calc_yobi(wk);
								// Days 15 to 21 likewise contain exactly one Monday.
								if (yobi_wk == 1) {	//該当日が月曜日。
									ary_chk_wk = new int[5] { ary_holiday_val[ii, 1], jj, ary_holiday_val[ii, 0], (int)(wk), 1 };
									//休日リストに追加
									list_kokumin.Add(ary_chk_wk);
								}
							}
						}
						else if (ary_holiday_val[ii, 3] == 80) {	// 春分の日
							//① 該当月の月末のユリウス日を求める。
							wk = gc_to_jd(gc_year, ary_holiday_val[ii, 1], 31, 0, 0, 0);
							//② ①のユリウス日から中気が来る最も近いユリウス日を計算
							wk_ans = calc_last_nibun_chu(wk, 90)[0];
							//③ ②のユリウス日からその月の日付を切り出す
							wk2 = jd_to_ymdt(wk_ans)[2];
							//④ 該当日のユリウス日を求める。
							wk = gc_to_jd(gc_year, ary_holiday_val[ii, 1], wk2, 0, 0, 0);
							// 該当日が何曜日か求める
							yobi_wk = calc_yobi(wk);
							// The search starts from March 31. There the sun's longitude lies a
							// little past 0°, so stepping back to the latest multiple of 90°
							// reaches the equinox, and the day of month of that moment becomes the
							// holiday.
							ary_chk_wk = new int[5] { ary_holiday_val[ii, 1], wk2, ary_holiday_val[ii, 0], (int)(wk), yobi_wk };
							//休日リストに追加
							list_kokumin.Add(ary_chk_wk);
						}
						else if (ary_holiday_val[ii, 3] == 81) {	// 秋分の日
							//① 該当月の月末(30日)のユリウス日を求める。
							wk = gc_to_jd(gc_year, ary_holiday_val[ii, 1], 30, 0, 0, 0);
							//② ①のユリウス日から中気が来る最も近いユリウス日を計算
							wk_ans = calc_last_nibun_chu(wk, 90)[0];
							//③ ②のユリウス日からその月の日付を切り出す
							wk2 = jd_to_ymdt(wk_ans)[2];
							//④ 該当日のユリウス日を求める。
							wk = gc_to_jd(gc_year, ary_holiday_val[ii, 1], wk2, 0, 0, 0);
							// 該当日が何曜日か求める
							yobi_wk = calc_yobi(wk);
							// From September 30 the latest multiple of 90° below the sun's
							// longitude is 180°, which gives the autumn equinox.
							ary_chk_wk = new int[5] { ary_holiday_val[ii, 1], wk2, ary_holiday_val[ii, 0], (int)(wk), yobi_wk };
							//休日リストに追加
							list_kokumin.Add(ary_chk_wk);
						}
					}
				}
				// Every element added is an int[5], so each row copies exactly five columns.
				int[,] ary_holiday_kokumin = new int[list_kokumin.Count, 5];
				for (ii = 0; ii < list_kokumin.Count; ii++) {
					int[] temp = list_kokumin[ii] as int[];
					for (jj = 0; jj < temp.Length; jj++) {
						ary_holiday_kokumin[ii, jj] = temp[jj];
					}
				}
				//------------------------------------------------------------
				// 2. 国民の休日を求める
				//------------------------------------------------------------
				for (ii = 0; ii < ary_holiday_kokumin.GetLength(0) - 1; ii++) {
					//① 祝日に挟まれた日を国民の休日とする
					if (ary_holiday_kokumin[ii, 3] + 2 == ary_holiday_kokumin[ii + 1, 3]) {
						//②中心日のユリウス日を求める
						wk = ary_holiday_kokumin[ii, 3] + 1;
						//中心日の月,日,その他
						yobi_wk = ary_holiday_kokumin[ii, 4] + 1 == 7 ? 0 : ary_holiday_kokumin[ii, 4] + 1;//日曜(0)
						// Two neighbouring base holidays with day numbers N and N+2 make day N+1 a
						// 国民の休日 (id 90). For example, a Monday on the 21st and an equinox on the
						// 23rd give the 22nd, whose weekday is Monday + 1 = Tuesday, wrapping 7 to
						// 0.
						ary_chk_wk = new int[5] { jd_to_ymdt(wk)[1], jd_to_ymdt(wk)[2], 90, (int)(wk), yobi_wk };
						//休日リストに追加 90=国民の休日
						list_kyujitsu.Add(ary_chk_wk);
					}
				}
				int[,] ary_holiday_kyujitsu = new int[list_kyujitsu.Count, 5];
				for (ii = 0; ii < list_kyujitsu.Count; ii++) {
					int[] temp = list_kyujitsu[ii] as int[];
					for (jj = 0; jj < temp.Length; jj++) {
						ary_holiday_kyujitsu[ii, jj] = temp[jj];
					}
				}
				//------------------------------------------------------------
				// 3. 振替休日を求める
				//------------------------------------------------------------
				for (ii = 0; ii < ary_holiday_kokumin.GetLength(0); ii++) {
					// Only base holidays are checked. A holiday on a Sunday (0) puts its
					// substitute on the next day, moved further while that day matches the next
					// base holidays in the list.
					if (ary_holiday_kokumin[ii, 4] == 0) {//日曜日(0)発見
						wk_ans = ary_holiday_kokumin[ii, 3] + 1;
						//次回判定月曜日としてセット
						yobi_wk = ary_holiday_kokumin[ii, 4] + 1 == 7 ? 0 : ary_holiday_kokumin[ii, 4] + 1;//日曜(0)

						// When the Sunday holiday is the last row, no later row can occupy the
						// Monday, so the next day is taken directly.
						if (ii == ary_holiday_kokumin.GetLength(0) - 1) {//月,日,振替,jd,曜日(0)
							ary_chk_wk = new int[5] { jd_to_ymdt(wk_ans)[1], jd_to_ymdt(wk_ans)[2], 91, (int)(wk_ans), yobi_wk };
							//休日リストに追加=振替休日
							list_furikae.Add(ary_chk_wk);
						}
						else {
							kk = 0;
							jj = 1;
							while (kk == 0) {
								//月曜日祝日検索
								if (ii + jj < ary_holiday_kokumin.GetLength(0)) {
									// Example: May 3 on a Sunday. The candidate May 4 equals the
									// next row (みどりの日) and May 5 the row after, so the substitute
									// lands on May 6 with the weekday advanced from 1 to 3,
									// Wednesday.
									if (wk_ans == ary_holiday_kokumin[ii + jj, 3]) {
										//翌日を取得
										wk_ans++;
										yobi_wk = yobi_wk + 1 == 7 ? 0 : yobi_wk + 1;//日曜(0)
										jj++;
									}
									else {//検索結果なし
										kk = 1;
										ary_chk_wk = new int[5] { jd_to_ymdt(wk_ans)[1], jd_to_ymdt(wk_ans)[2], 91, (int)(wk_ans), yobi_wk };
										//休日リストに追加=振替休日
										list_furikae.Add(ary_chk_wk);
									}
								}
							}
						}
					}
				}
				int[,] ary_holiday_furikae = new int[list_furikae.Count, 5];
				for (ii = 0; ii < list_furikae.Count; ii++) {
					int[] temp = list_furikae[ii] as int[];
					for (jj = 0; jj < temp.Length; jj++) {
						ary_holiday_furikae[ii, jj] = temp[jj];
					}
				}
				//------------------------------------------------------------
				// 入力値と結ぶつくか(月日から判断)
				//------------------------------------------------------------
				int allcnt = ary_holiday_kokumin.GetLength(0) + ary_holiday_kyujitsu.GetLength(0) + ary_holiday_furikae.GetLength(0);
				int[,] ary_holiday_all = new int[allcnt, 5];
				// Array.Copy treats multidimensional arrays as flat in row-major order, and Length
				// counts all elements. The three 5-column arrays are therefore stacked as rows:
				// base holidays, then 国民の休日, then 振替休日.
				System.Array.Copy(ary_holiday_kokumin, ary_holiday_all, ary_holiday_kokumin.Length);
				System.Array.Copy(ary_holiday_kyujitsu, 0, ary_holiday_all, ary_holiday_kokumin.Length, ary_holiday_kyujitsu.Length);
				System.Array.Copy(ary_holiday_furikae, 0, ary_holiday_all, ary_holiday_kokumin.Length + ary_holiday_kyujitsu.Length, ary_holiday_furikae.Length);

				// マッチングしたかどうか
				int holiday_id = 99;
				// The first row whose month and day equal the input wins. When none matches,
				// holiday_id stays 99 and str_holiday keeps its earlier value, which is null if it
				// was never set.
				for (kk = 0; kk < ary_holiday_all.GetLength(0); kk++) {
					if (ary_holiday_all[kk, 0] == gc_month && ary_holiday_all[kk, 1] == gc_day) {
						holiday_id = ary_holiday_all[kk, 2];
						break;
					}
				}
				if (holiday_id != 99) {
					// 番号からマスタ検索
					for (jj = 0; jj < ary_holiday.Length; jj++) {
						// The id is turned back into a name by finding the table row with that id;
						// ids 90 and 91 hit the last two rows.
						if (ary_holiday_val[jj, 0] == holiday_id) {
							str_holiday = ary_holiday[jj];
						}
					}
				}
			}
			catch (System.Exception e) {
				Console.WriteLine("[例外発生]");
				Console.WriteLine(e.StackTrace); Console.WriteLine(e.Message);
			}
		}
		//---
		// 干支の算出
		public void get_kanshi() {
			String[] strKanshi = new String[60];	// 干支

			int kanshiNo;	// 干支番号
			try {
				// 干支文字作成
				for (int ii = 0; ii < 60; ii++) {
					// The 60 names are built first, then the day number is mapped with (dbl_jd -
					// 10) mod 60. For dbl_jd 2451544 that gives 54, so the name is ary_kan[4] +
					// ary_shi[6].
					strKanshi[ii] = ary_kan[ii % 10] + ary_shi[ii % 12];
				}
				// ユリウス日から干支番号算出
				kanshiNo = (int)(Math.Floor((dbl_jd - 10) % 60));
				// 干支番号から干支文字セット
				str_kanshi = strKanshi[kanshiNo];
			}
			catch (System.Exception e) {
				Console.WriteLine("[例外発生]");
				Console.WriteLine(e.StackTrace); Console.WriteLine(e.Message);
			}
		}
		//---
		// 旧暦の算出
		public void get_old_calendar() {
			// int_oc must be filled before str_rokuyo, which reads its month and day.
			try {
				// ユリウス日を日と日中に分解
				double temp = Math.Floor(dbl_jd);	// 日
				double time = dbl_jd - temp;		// 日中
				// 日本標準時から世界時へ,9時間(0.375日)を引く
				time -= 0.375;
				// 2000年からのユリウス世紀数(36525日=1世紀)
				double n = (time + 0.5) / 36525;
				// Adding 0.5 turns the local-midnight day number into an astronomical Julian date,
				// and subtracting 0.375 moves from JST to UT. Measuring from 2451545 in units of
				// 36525 days gives the Julian centuries the longitude series expect. For dbl_jd
				// 2451544 this is (0.125 - 1) / 36525. get_zassetsu, calc_sekki24,
				// calc_last_nibun_chu and calc_saku repeat the same conversion.
				n += ((temp - 2451545) / 36525);
				// 太陽黄経
				dbl_kokei_sun = get_longitude_sun(n);
				// 月黄経(360環状化している)
				dbl_kokei_moon = get_longitude_moon(n);
				// 月齢
				dbl_moon_age = get_moon_age_noon(dbl_jd);

				// 旧暦情報を求める oc_array[0]年,[1]閏月, [2]月,[3]日
				int_oc = calc_oc(dbl_jd);
				// 月と日から六曜を求め,六曜文字をセット
				str_rokuyo = ary_rokuyo[calc_rokuyo(int_oc[2], int_oc[3])];
			}
			catch (System.Exception e) {
				Console.WriteLine("[例外発生]");
				Console.WriteLine(e.StackTrace); Console.WriteLine(e.Message);
			}
		}
		//---
		// 二十四節気の算出
		public void get_sekki24() {
			try {
				// 二十四節気の算出 無節気は999をリターン
				int sekki24 = calc_sekki24(dbl_jd);
				// A non-999 result is the starting longitude of the term that begins during this
				// day. Dividing by 15 gives the index, e.g. 315 gives 21, 立春.
				if (sekki24 != 999) {
					str_sekki24 = ary_sekki24[sekki24 / 15];	// 文字変換
				}
			}
			catch (System.Exception e) {
				Console.WriteLine("[例外発生]");
				Console.WriteLine(e.StackTrace); Console.WriteLine(e.Message);
			}
		}
		//---
		//	雑節の算出
		/*
		概要
		1.意味ある日かどうか見る
		1.1.日付から二十四節気を出す
		1.2.二十四節気から雑節出す
		2.意味がある日なら、その日の前後の日を見る。
		2.1.季節の分岐点を求める。
		2.2-1.春分の日かどうか見る。
		2.2-2.秋分の日かどうか見る。
		*/
		public void get_zassetsu() {
			double temp, jd_before2, jd_calc;
			// dd1 is today's solar longitude and dd2 tomorrow's. dd3 and dd4 are for 5 and 4 days
			// before, dd5 and dd6 for 5 and 6 days after; these four serve only the 社日 tie checks.
			double dd1, dd2, dd3, dd4, dd5, dd6;	//各日の太陽黄経
			double sekki1, sekki2;	//二十四節気
			int sekki24kbn;
			// kbn1 holds the zassetsu index found and kbn2 a second one; 99 means none. Most
			// checks assign kbn1 outright, so a later match replaces an earlier one. Only the 社日
			// checks fall back to kbn2 when kbn1 is already set.
			int kbn1 = 99;	//区切
			int kbn2 = 99;
			// 初期化
			try {
				//当日の太陽黄経
				temp = Math.Floor(dbl_jd);
				jd_before2 = dbl_jd - temp;		// 日中
				// 日本標準時から世界時へ,9時間(0.375日)を引く
				jd_before2 -= 0.375;
				jd_calc = (jd_before2 + 0.5) / 36525;			// 36525日=1ユリウス世紀
				jd_calc += (temp - 2451545) / 36525;
				// 太陽黄経
				dd1 = get_longitude_sun(jd_calc);

				//翌日の太陽黄経
				dd2 = dbl_jd + 1;
				// Same century conversion as today's, repeated for offsets +1, −5, −4, +5 and +6
				// days. Each ddN first holds the shifted day number and is then overwritten with
				// its longitude.
				temp = Math.Floor(dd2);
				jd_before2 = dd2 - temp;		// 日中
				// 日本標準時から世界時へ,9時間(0.375日)を引く
				jd_before2 -= 0.375;
				jd_calc = (jd_before2 + 0.5) / 36525;			// 36525日=1ユリウス世紀
				jd_calc += (temp - 2451545) / 36525;
				// 太陽黄経
				dd2 = get_longitude_sun(jd_calc);

				dd3 = dbl_jd - 5;
				temp = Math.Floor(dd3);
				jd_before2 = dd3 - temp;		// 日中
				// 日本標準時から世界時へ,9時間(0.375日)を引く
				jd_before2 -= 0.375;
				jd_calc = (jd_before2 + 0.5) / 36525;			// 36525日=1ユリウス世紀
				jd_calc += (temp - 2451545) / 36525;
				// 太陽黄経
				dd3 = get_longitude_sun(jd_calc);

				dd4 = dbl_jd - 4;
				temp = Math.Floor(dd4);
				jd_before2 = dd4 - temp;		// 日中
				// 日本標準時から世界時へ,9時間(0.375日)を引く
				jd_before2 -= 0.375;
				jd_calc = (jd_before2 + 0.5) / 36525;			// 36525日=1ユリウス世紀
				jd_calc += (temp - 2451545) / 36525;
				// 太陽黄経
				dd4 = get_longitude_sun(jd_calc);

				dd5 = dbl_jd + 5;
				temp = Math.Floor(dd5);
				jd_before2 = dd5 - temp;		// 日中
				// 日本標準時から世界時へ,9時間(0.375日)を引く
				jd_before2 -= 0.375;
				jd_calc = (jd_before2 + 0.5) / 36525;			// 36525日=1ユリウス世紀
				jd_calc += (temp - 2451545) / 36525;
				// 太陽黄経
				dd5 = get_longitude_sun(jd_calc);

				dd6 = dbl_jd + 6;
				temp = Math.Floor(dd6);
				jd_before2 = dd6 - temp;		// 日中
				// 日本標準時から世界時へ,9時間(0.375日)を引く
				jd_before2 -= 0.375;
				jd_calc = (jd_before2 + 0.5) / 36525;			// 36525日=1ユリウス世紀
				jd_calc += (temp - 2451545) / 36525;
				// 太陽黄経
				dd6 = get_longitude_sun(jd_calc);

				//整数部
				sekki1 = Math.Floor(dd1);
				// These are the whole degrees of today's and tomorrow's longitude. When they
				// differ and sekki2 equals a target (27, 80, 100, 117, 207, 297), today is the
				// last day before the integer longitude reads that target at this time of day.
				sekki2 = Math.Floor(dd2);

				// 雑節のループ
				// 節分・彼岸(春)ループ　0-3
				sekki24kbn = calc_sekki24(dbl_jd + 1);
				// 立春 begins during the next day, so today is 節分.
				if (sekki24kbn == 315) {
					kbn1 = 0;
				}
				sekki24kbn = calc_sekki24(dbl_jd + 3);
				// Spring 彼岸 is keyed to the day the 0° term begins: 3 days before it is 彼岸入, the
				// day itself is 彼岸, and 3 days after is 彼岸明.
				if (sekki24kbn == 0) {
					kbn1 = 1;
				}
				sekki24kbn = calc_sekki24(dbl_jd);
				if (sekki24kbn == 0) {
					kbn1 = 2;
				}
				sekki24kbn = calc_sekki24(dbl_jd - 3);
				if (sekki24kbn == 0) {
					kbn1 = 3;
				}
				// 春分社日ループ　4
				if (Math.Floor(dbl_jd % 10) == 4) {
					// (+0～4),(-1～-4)日にちで春分の日がある時は対象とする。
					for (int ii = 0; ii < 5; ii++) {
						// This branch runs only when dbl_jd mod 10 is 4. Since (dbl_jd − 10) mod
						// 10 equals dbl_jd mod 10, these are the days get_kanshi names with
						// ary_kan[4]. The equinox is searched from today to 4 days ahead, then 1
						// to 4 days back.
						sekki24kbn = calc_sekki24(dbl_jd + ii);
						if (sekki24kbn == 0) {
							if (kbn1 == 99) {
								kbn1 = 4;
								break;
							}
							else {
								kbn2 = 4;
								break;
							}
						}
					}
					for (int ii = 1; ii < 5; ii++) {
						sekki24kbn = calc_sekki24(dbl_jd - ii);
						if (sekki24kbn == 0) {
							if (kbn1 == 99) {
								kbn1 = 4;
								break;
							}
							else {
								kbn2 = 4;
								break;
							}
						}
					}
					// An equinox exactly 5 days ahead is decided by the mean of dd5 and dd6. The
					// +360 handles their wrap from 359° to 0°: 359.6 and 0.6 give (359.6 + 0.6 +
					// 360) / 2 = 360.1, which counts.
					sekki24kbn = calc_sekki24(dbl_jd + 5);
					//黄経が12時黄経より大きい場合は、春分の日が前日となる。
					if (sekki24kbn == 0 && (dd5 + dd6 + 360) / 2 >= 360) {
						if (kbn1 == 99) {
							kbn1 = 4;
						}
						else {
							kbn2 = 4;
						}
					}
					// With the equinox 5 days back, dd3 and dd4 straddle 0°. For example, 359.2
					// and 0.2 give 359.7, below 360, so it counts, while 359.7 and 0.7 give 360.2
					// and do not.
					sekki24kbn = calc_sekki24(dbl_jd - 5);
					//黄経が12時黄経より小さい場合は、春分の日が当日となる。
					if (sekki24kbn == 0 && (dd3 + dd4 + 360) / 2 < 360) {
						if (kbn1 == 99) {
							kbn1 = 4;
						}
						else {
							kbn2 = 4;
						}
					}
				}
				// 土用入ループ 5
				// 太陽黄経の整数部が27度に変わる日
				if (sekki1 != sekki2 && sekki2 == 27) {
					kbn1 = 5;
				}
				// 八十八夜ループ　6
				// マイナス87日の二十四節気が315度の日
				sekki24kbn = calc_sekki24(dbl_jd - 87);
				// A 立春 day 87 days earlier makes today the 88th day when 立春 is counted as day 1.
				// 二百十日 and 二百二十日 below use 209 and 219 days the same way.
				if (sekki24kbn == 315) {
					kbn1 = 6;
				}
				// 入梅ループ　7
				if (sekki1 != sekki2 && sekki2 == 80) {
					kbn1 = 7;
				}
				// 半夏生ループ　8
				if (sekki1 != sekki2 && sekki2 == 100) {
					kbn1 = 8;
				}
				// 土用入ループ　9
				if (sekki1 != sekki2 && sekki2 == 117) {
					kbn1 = 9;
				}
				// 二百十日ループ　10
				sekki24kbn = calc_sekki24(dbl_jd - 209);
				if (sekki24kbn == 315) {
					kbn1 = 10;
				}
				// 二百二十日ループ　11
				sekki24kbn = calc_sekki24(dbl_jd - 219);
				if (sekki24kbn == 315) {
					kbn1 = 11;
				}
				// 彼岸(秋)ループ　12-14
				sekki24kbn = calc_sekki24(dbl_jd + 3);
				// Autumn 彼岸 uses the same 3-day offsets around the day the 180° term begins.
				if (sekki24kbn == 180) {
					kbn1 = 12;
				}
				sekki24kbn = calc_sekki24(dbl_jd);
				if (sekki24kbn == 180) {
					kbn1 = 13;
				}
				sekki24kbn = calc_sekki24(dbl_jd - 3);
				if (sekki24kbn == 180) {
					kbn1 = 14;
				}
				// 秋分社日ループ　15
				if (Math.Floor(dbl_jd % 10) == 4) {
					// (+0～4),(-1～-4)日にちで秋分の日がある時は対象とする。
					for (int ii = 0; ii < 5; ii++) {
						sekki24kbn = calc_sekki24(dbl_jd + ii);
						if (sekki24kbn == 180) {
							if (kbn1 == 99) {
								kbn1 = 15;
								break;
							}
							else {
								kbn2 = 15;
								break;
							}
						}
					}
					for (int ii = 1; ii < 5; ii++) {
						sekki24kbn = calc_sekki24(dbl_jd - ii);
						if (sekki24kbn == 180) {
							if (kbn1 == 99) {
								kbn1 = 15;
								break;
							}
							else {
								kbn2 = 15;
								break;
							}
						}
					}
					sekki24kbn = calc_sekki24(dbl_jd + 5);
					//黄経が12時黄経より大きい場合は、秋分の日が前日となる。
					if (sekki24kbn == 180 && (dd5 + dd6) / 2 >= 180) {
						// Longitudes near 180° do not wrap, so the plain mean of dd5 and dd6 is
						// compared with 180.
						if (kbn1 == 99) {
							kbn1 = 15;
						}
						else {
							kbn2 = 15;
						}
					}
					sekki24kbn = calc_sekki24(dbl_jd - 5);
					//黄経が12時黄経より小さい場合は、秋分の日が当日となる。
					if (sekki24kbn == 180 && (dd3 + dd4) / 2 < 180) {
						if (kbn1 == 99) {
							kbn1 = 15;
						}
						else {
							kbn2 = 15;
						}
					}
				}
				// 土用入ループ　16
				if (sekki1 != sekki2 && sekki2 == 207) {
					kbn1 = 16;
				}
				// 土用入ループ　17
				if (sekki1 != sekki2 && sekki2 == 297) {
					kbn1 = 17;
				}
				// When both are set the result reads, for example, 彼岸(春)・社日(春).
				if (kbn1 != 99)// 基礎雑節設定
					str_zassetsu = ary_zassetsu[kbn1];
				if (kbn2 != 99)// 2雑節設定
					str_zassetsu = str_zassetsu + "・" + ary_zassetsu[kbn2];
			}
			// エラー
			catch (System.Exception e) {
				Console.WriteLine("[例外発生]");
				Console.WriteLine(e.StackTrace); Console.WriteLine(e.Message);
			}
		}
		//---------------------------------------
		//	節句
		public void get_sekku() {
			// 9 lies outside the five table rows and marks no match. The first row equal in both
			// month and day is used.
			int kbn1 = 9;	//区切
			try {
				for (int ii = 0; ii < ary_sekku_val.GetLength(0); ii++) {
					if (ary_sekku_val[ii, 0] == gc_month && ary_sekku_val[ii, 1] == gc_day) {
						kbn1 = ii;
						break;
					}
				}
				if (kbn1 != 9) {
					str_sekku = ary_sekku[kbn1];
				}
			}
			catch (System.Exception e) {
				Console.WriteLine("[例外発生]");
				Console.WriteLine(e.StackTrace); Console.WriteLine(e.Message);
			}
		}
		//---
		// 太陽暦から日時(jd)への変換
		// 太陽暦をユリウス日に変換する
		// ユリウス日(紀元前4713年01月01日12時をユリウス日は原点)
		// 前提：year は1901～2099年であること。
		public double gc_to_jd(int year, int month, int day, int hour, int min, int sec) {
			try {
				double jd;	// ユリウス日
							// 条件：グレゴリオ暦
				if (month < 3) {
					// January and February count as months 13 and 14 of the previous year, so the
					// leap day falls at the end of the counted year and 30.59 × (month − 2) gives
					// the days before each month.
					year--;
					month += 12;
				}
				int A;	// 「うるう年」対応
				A = (int)Math.Floor(365.25 * year);
				A += (int)Math.Floor(year / 400.0);
				A -= (int)Math.Floor(year / 100.0);
				A += (int)Math.Floor(30.59 * (month - 2));
				A += day;
				// For (2000, 1, 1): year 1999 and month 13 give A = 730134 + 4 − 19 + 336 + 1 +
				// 1721088 = 2451544. jd_to_ymdt maps this back to 2000/1/1, and calc_yobi maps it
				// to Saturday.
				A += 1721088;
				double sub;	// 時分秒
				sub = sec / 3600.0;
				sub += min / 60.0;
				sub += hour;
				// Hour, minute and second add a fraction of a day, so noon adds 0.5.
				sub = sub / 24.00;
				jd = A + sub;

				return (jd);
			}
			catch (System.Exception e) {
				Console.WriteLine("[例外発生]");
				Console.WriteLine(e.StackTrace); Console.WriteLine(e.Message);
				return 0;
			}
		}
		//---
		// ユリウス日から太陽暦(年,月,日)に変換
		// 
		private int[] jd_to_ymdt(double jd) {
			double time;	// 時分秒算出
			//0:[0:year,1:month,2:day,3_hour,4_min,5_sec];	//戻り値
			double[] temp_ary = new double[6 + 1];		// ワーク
			int[] ymdt = new int[5 + 1];
			try {
				// Reverses gc_to_jd. It shifts by 68570, then peels off 36524.25-day centuries,
				// 365.25-day years and 30.59-day months counted from March. temp_ary[6] is 1 for
				// January and February and carries them into the next year. For 2451544: centuries
				// 68, day in century 36465, year 99, day 337, month index 11, giving day 1, month
				// 1 and year 100 × 19 + 99 + 1 = 2000.
				temp_ary[0] = Math.Floor(jd + 68570);
				temp_ary[1] = Math.Floor(temp_ary[0] / 36524.25);
				temp_ary[2] = temp_ary[0] - Math.Floor(36524.25 * temp_ary[1] + 0.75);
				temp_ary[3] = Math.Floor((temp_ary[2] + 1) / 365.2425);
				temp_ary[4] = temp_ary[2] - Math.Floor(365.25 * temp_ary[3]) + 31;
				temp_ary[5] = Math.Floor(Math.Floor(temp_ary[4]) / 30.59);
				temp_ary[6] = Math.Floor(Math.Floor(temp_ary[5]) / 11);
				ymdt[2] = (int)(temp_ary[4] - Math.Floor(30.59 * temp_ary[5]));
				ymdt[1] = (int)(temp_ary[5] - 12 * temp_ary[6] + 2);
				ymdt[0] = (int)(100 * (temp_ary[1] - 49) + temp_ary[3] + temp_ary[6]);
				// A February day past 28 is set to 29 when the year is divisible by 4, a test the
				// 400 case already passes, and to 28 otherwise.
				if (ymdt[1] == 2 && ymdt[2] > 28) {
					if (ymdt[0] % 100 == 0 && ymdt[0] % 400 == 0) {
						// うるう年(100で割り切れるものは＆400で割り切れるとき)
						ymdt[2] = 29;
					}
					else if (ymdt[0] % 4 == 0) {
						// うるう年(4で割り切れるとき)
						ymdt[2] = 29;
					}
					else {
						// 平年
						ymdt[2] = 28;
					}
				}
				//時分秒
				time = 86400 * (jd - Math.Floor(jd));
				// The fraction of the day fills hours, minutes and seconds in ymdt[3] to ymdt[5];
				// callers in this class read only year, month and day.
				ymdt[3] = (int)Math.Floor(time / 3600);
				ymdt[4] = (int)Math.Floor((time - 3600 * ymdt[3]) / 60);
				ymdt[5] = (int)Math.Floor(time - 3600 * ymdt[3] - 60 * ymdt[4]);

				return ymdt;
			}
			catch (System.Exception e) {
				Console.WriteLine("[例外発生]");
				Console.WriteLine(e.StackTrace); Console.WriteLine(e.Message);
				int[] ymdt2 = new int[5 + 1];
				return ymdt2;
			}
		}
		//---
		//二十四節気の算出
		private int calc_sekki24(double jd) {
			// Compares the sun's longitude at jd and one day later, each rounded down to a
			// multiple of 15°. If the band changes, a term starts within that day and the new
			// band's lower bound is returned (0 for 春分, 315 for 立春); otherwise 999. For example,
			// 14.6° and 15.6° give 0 and 15, so the result is 15.
			try {
				// 二十四節気
				//日数を分解(2つ)
				double jd_before = Math.Floor(jd);	// 日
				double jd_before2 = jd - jd_before;				// 日中
																// 日本標準時から世界時へ,9時間(0.375日)を引く
				jd_before2 -= 0.375;
				double kii = (jd_before2 + 0.5) / 36525;			// 36525日=1ユリウス世紀
				kii += (jd_before - 2451545) / 36525;
				// 引数：2000年から経過したユリウス世紀数
				double Sun1 = get_longitude_sun(kii);	// 太陽黄経
														//jdを1日だけ進めて同様に計算。
														//日数を分解(2つ)
				jd += 1;
				jd_before = Math.Floor(jd);	// 日
				jd_before2 = jd - jd_before;				// 日中
															// 日本標準時から世界時へ,9時間(0.375日)を引く
				jd_before2 -= 0.375;
				kii = (jd_before2 + 0.5) / 36525;			// 36525日=1ユリウス世紀
				kii += (jd_before - 2451545) / 36525;
				// 引数：2000年から経過したユリウス世紀数
				double Sun2 = get_longitude_sun(kii);	// 太陽黄経

				// 15度刻みにし，その分の値のみ返却
				double Sun1_ = ((int)Math.Floor(Sun1 / 15)) * 15;
				double Sun2_ = ((int)Math.Floor(Sun2 / 15)) * 15;
				if (Sun1_ == Sun2_)
					return 999;
				return (int)Sun2_;
			}
			catch (System.Exception e) {
				Console.WriteLine("[例外発生]");
				Console.WriteLine(e.StackTrace); Console.WriteLine(e.Message);
				return 999;
			}
		}
		//---
		//　旧暦の算出
		private int[] calc_oc(double jd) {
			try {
				int chk_moon = 0;
				double temp_moon_d;
				double[,] chu_info = new double[3 + 1, 1 + 1];	//[n,0]中気のjd,[n,1]中気の黄経角度
				double[] saku_info = new double[4 + 1];	//各月の朔のjd

				int[,] moon_info = new int[4 + 1, 1 + 1];	//[n,0]旧暦月,[n,1]閏月フラグ

				double[] saku_day = new double[4 + 1];

				int[] oc_array = new int[3 + 1];

				int ii, saku_found, month_idx;
				int kitei_saku;
				// 旧暦スタートの前月を求める１
				chu_info[0, 0] = calc_last_nibun_chu(jd, 90)[0];
				// chu_info[0] is the last equinox or solstice at or before jd. Each following row
				// jumps 32 days past the previous term and takes the latest 30° multiple, giving
				// the next three middle terms.
				chu_info[0, 1] = calc_last_nibun_chu(jd, 90)[1];
				for (ii = 1; ii < 4; ii++)
				{
					//前の中気から32日後の直近の中気のユリウス日
					chu_info[ii, 0] = calc_last_nibun_chu(chu_info[ii - 1, 0] + 32, 30)[0];
					//前の中気から32日後の直近の中気の黄経角度
					chu_info[ii, 1] = calc_last_nibun_chu(chu_info[ii - 1, 0] + 32, 30)[1];
				}

				//最初の中気の直前の朔を計算する。
				saku_info[0] = calc_saku(chu_info[0, 0]);
				// saku_info collects five consecutive new moons, each searched from 30 days after
				// the previous one. A result 26 days or less from the previous one is searched
				// again from 35 days after it.
				for (ii = 1; ii < 5; ii++) {
					temp_moon_d = saku_info[ii - 1];
					//30日進めて次の朔を求める
					temp_moon_d += 30;
					saku_info[ii] = calc_saku(temp_moon_d);
					// 前の朔との間隔が26日以下の場合は補正する。
					if (Math.Abs(Math.Floor(saku_info[ii - 1]) - Math.Floor(saku_info[ii])) <= 26) {
						saku_info[ii] = calc_saku(saku_info[ii - 1] + 35);
					}
				}
				// 最初の中気が朔の範囲に収まるようにずらす
				if (Math.Floor(saku_info[1]) <= Math.Floor(chu_info[0, 0])) {
					// Shifts the five new moons by day so that saku_info[0] ≤ chu_info[0] <
					// saku_info[1]. The first is dropped and a new fifth computed when the term is
					// already past the second new moon; otherwise, if the term is before the
					// first, one found from 27 days earlier is prepended.
					for (ii = 0; ii < 4; ii++) {
						saku_info[ii] = saku_info[ii + 1];
					}
					saku_info[4] = calc_saku(saku_info[3] + 35);
				}
				else if (Math.Floor(saku_info[0]) > Math.Floor(chu_info[0, 0])) {
					for (ii = 4; ii > 0; ii--) {
						saku_info[ii] = saku_info[ii - 1];
					}
					saku_info[0] = calc_saku(saku_info[0] - 27);
				}//-------

				// 最後の朔が最後の中気以前にある時は,閏月ありとする
				if (Math.Floor(saku_info[4]) <= Math.Floor(chu_info[3, 0])) {
					// If the fourth middle term is not before the fifth new moon, the four months
					// from saku_info[0] to saku_info[4] contain at most three terms. One of them
					// then has none and becomes a leap month.
					chk_moon = 1;
				}
				else {
					chk_moon = 0;
				}
				//------
				moon_info[0, 0] = (int)(Math.Floor(chu_info[0, 1] / 30) + 2);
				if (moon_info[0, 1] > 12) {
					moon_info[0, 0] -= 12;
				}
				// Month 0 begins on the day of saku_info[0] and is not a leap month. Its number,
				// floor(longitude / 30) + 2, names the month holding chu_info[0]: 0° gives 2, 90°
				// gives 5, 180° gives 8 and 270° gives 11.
				saku_day[0] = Math.Floor(saku_info[0]);
				moon_info[0, 1] = 0;
				for (ii = 1; ii < 5; ii++) {
					// Month ii − 1 is tested against term ii − 1. A term on or before that month's
					// new-moon day, or on or after the next one, means the month holds no term.
					if (chk_moon == 1 && ii != 1) {
						//中気を含まない月を閏月とする
						if (Math.Floor(chu_info[ii - 1, 0]) <= Math.Floor(saku_info[ii - 1]) ||
							Math.Floor(chu_info[ii - 1, 0]) >= Math.Floor(saku_info[ii])) {
							// A month without a middle term repeats the previous month's number
							// and gets flag 1. The loop skips ii == 1 and clears chk_moon, so at
							// most one month is marked.
							moon_info[ii - 1, 0] = moon_info[ii - 2, 0];
							moon_info[ii - 1, 1] = 1;
							saku_day[ii - 1] = Math.Floor(saku_info[ii - 1]);
							chk_moon = 0;
						}
					}
					// Each later month is one more than the previous, wrapping 13 to 1. After a
					// leap month the count continues from the repeated number.
					moon_info[ii, 0] = moon_info[ii - 1, 0] + 1;
					if (moon_info[ii, 0] > 12) {
						moon_info[ii, 0] -= 12;
					}
					saku_day[ii] = Math.Floor(saku_info[ii]);
					moon_info[ii, 1] = 0;
				}
				saku_found = 0;
				month_idx = 0;
				for (kitei_saku = 0; kitei_saku < 5; kitei_saku++) {
					month_idx = kitei_saku;
					// Finds the first new moon after jd (saku_found 1) or on jd (saku_found 2).
					// saku_found 0 means jd lies after the last new moon.
					if (Math.Floor(jd) < Math.Floor(saku_day[kitei_saku])) {
						saku_found = 1;
						break;
					}
					else if (Math.Floor(jd) == Math.Floor(saku_day[kitei_saku])) {
						saku_found = 2;
						break;
					}
				}
				//前月末日付け
				if (saku_found == 0 || saku_found == 1) {
					//該当日の朔の翌月をセットしてるから-1
					month_idx--;
				}
				//---------
				oc_array[1] = moon_info[month_idx, 1];				//閏月か？
				oc_array[2] = moon_info[month_idx, 0];				//旧暦月
																	//当日（jd）から成立した朔のjdを引いて日を求める
				oc_array[3] = (int)Math.Floor(jd) - (int)Math.Floor(saku_day[month_idx]) + 1;
				//jd年算出
				oc_array[0] = jd_to_ymdt(jd)[0];
														//年判定
				if (oc_array[2] > 9 && oc_array[2] > jd_to_ymdt(jd)[1]) {
					// Lunar months 10 to 12 that fall in a lower Gregorian month, such as month 12
					// during January, belong to the previous year.
					oc_array[0]--;
				}

				return oc_array;
			}
			catch (System.Exception e) {
				Console.WriteLine("[例外発生]");
				Console.WriteLine(e.StackTrace); Console.WriteLine(e.Message);
				int[] oc_array = new int[3 + 1];
				return oc_array;
			}
		}
		//---
		// 六曜の算出
		private int calc_rokuyo(int oc_month, int oc_day) {
			try {
				// (month + day) mod 6 indexes ary_rokuyo: month 1 day 1 gives 2, 先勝, and month 1
				// day 5 gives 0, 大安.
				return (oc_month + oc_day) % 6;
			}
			// エラー
			catch (System.Exception e) {
				Console.WriteLine("[例外発生]");
				Console.WriteLine(e.StackTrace); Console.WriteLine(e.Message);
				return 9;
			}
		}
		//---
		// 太陽黄経
		private double get_longitude_sun(double t) {
			try {
				double L;	// 太陽黄経
				double t_Angle;	// 平均黄経
				// 摂動項
				L = 0.0004 * Math.Cos(K * normalize_angle(31557 * t + 161));
				L = L + 0.0004 * Math.Cos(K * normalize_angle(29930 * t + 48));
				L = L + 0.0005 * Math.Cos(K * normalize_angle(2281 * t + 221));
				L = L + 0.0005 * Math.Cos(K * normalize_angle(155 * t + 118));
				L = L + 0.0006 * Math.Cos(K * normalize_angle(33718 * t + 316));
				L = L + 0.0007 * Math.Cos(K * normalize_angle(9038 * t + 64));
				L = L + 0.0007 * Math.Cos(K * normalize_angle(3035 * t + 110));
				L = L + 0.0007 * Math.Cos(K * normalize_angle(65929 * t + 45));
				L = L + 0.0013 * Math.Cos(K * normalize_angle(22519 * t + 352));
				L = L + 0.0015 * Math.Cos(K * normalize_angle(45038 * t + 254));
				L = L + 0.0018 * Math.Cos(K * normalize_angle(445267 * t + 208));
				L = L + 0.0018 * Math.Cos(K * normalize_angle(19 * t + 159));
				L = L + 0.0020 * Math.Cos(K * normalize_angle(32964 * t + 158));
				L = L + 0.0200 * Math.Cos(K * normalize_angle(71998.1 * t + 265.1));
				// This term's amplitude changes with t; it shares its argument with the 1.9147
				// term that follows.
				L = L - 0.0048 * t * Math.Cos(K * normalize_angle(35999.05 * t + 267.52));
				L = L + 1.9147 * Math.Cos(K * normalize_angle(35999.05 * t + 267.52));
				// 平均黄経を加えて360度環状にする
				t_Angle = normalize_angle(36000.7695 * t);
				t_Angle = normalize_angle(t_Angle + 280.4659);
				L = normalize_angle(L + t_Angle);

				return L;
			}
			// エラー
			catch (System.Exception e) {
				Console.WriteLine("[例外発生]");
				Console.WriteLine(e.StackTrace); Console.WriteLine(e.Message);
				return 999;
			}
		}
		//---
		// 月の黄経
		private double get_longitude_moon(double t) {
			try {
				double M;	// 月黄経
				double t_Angle;	// 平均黄経
				// 摂動項
				M = 0.0003 * Math.Cos(K * normalize_angle(2322131 * t + 191));
				M = M + 0.0003 * Math.Cos(K * normalize_angle(4067 * t + 70));
				M = M + 0.0003 * Math.Cos(K * normalize_angle(549197 * t + 220));
				M = M + 0.0003 * Math.Cos(K * normalize_angle(1808933 * t + 58));
				M = M + 0.0003 * Math.Cos(K * normalize_angle(349472 * t + 337));
				M = M + 0.0003 * Math.Cos(K * normalize_angle(381404 * t + 354));
				M = M + 0.0003 * Math.Cos(K * normalize_angle(958465 * t + 340));
				M = M + 0.0004 * Math.Cos(K * normalize_angle(12006 * t + 187));
				M = M + 0.0004 * Math.Cos(K * normalize_angle(39871 * t + 223));
				M = M + 0.0005 * Math.Cos(K * normalize_angle(509131 * t + 242));
				M = M + 0.0005 * Math.Cos(K * normalize_angle(1745069 * t + 24));
				M = M + 0.0005 * Math.Cos(K * normalize_angle(1908795 * t + 90));
				M = M + 0.0006 * Math.Cos(K * normalize_angle(2258267 * t + 156));
				M = M + 0.0006 * Math.Cos(K * normalize_angle(111869 * t + 38));
				M = M + 0.0007 * Math.Cos(K * normalize_angle(27864 * t + 127));
				M = M + 0.0007 * Math.Cos(K * normalize_angle(485333 * t + 186));
				M = M + 0.0007 * Math.Cos(K * normalize_angle(405201 * t + 50));
				M = M + 0.0007 * Math.Cos(K * normalize_angle(790672 * t + 114));
				M = M + 0.0008 * Math.Cos(K * normalize_angle(1403732 * t + 98));
				M = M + 0.0009 * Math.Cos(K * normalize_angle(858602 * t + 129));
				M = M + 0.0011 * Math.Cos(K * normalize_angle(1920802 * t + 186));
				M = M + 0.0012 * Math.Cos(K * normalize_angle(1267871 * t + 249));
				M = M + 0.0016 * Math.Cos(K * normalize_angle(1856938 * t + 152));
				M = M + 0.0018 * Math.Cos(K * normalize_angle(401329 * t + 274));
				M = M + 0.0021 * Math.Cos(K * normalize_angle(341337 * t + 16));
				M = M + 0.0021 * Math.Cos(K * normalize_angle(71998 * t + 85));
				M = M + 0.0021 * Math.Cos(K * normalize_angle(990397 * t + 357));
				M = M + 0.0022 * Math.Cos(K * normalize_angle(818536 * t + 151));
				M = M + 0.0023 * Math.Cos(K * normalize_angle(922466 * t + 163));
				M = M + 0.0024 * Math.Cos(K * normalize_angle(99863 * t + 122));
				M = M + 0.0026 * Math.Cos(K * normalize_angle(1379739 * t + 17));
				M = M + 0.0027 * Math.Cos(K * normalize_angle(918399 * t + 182));
				M = M + 0.0028 * Math.Cos(K * normalize_angle(1934 * t + 145));
				M = M + 0.0037 * Math.Cos(K * normalize_angle(541062 * t + 259));
				M = M + 0.0038 * Math.Cos(K * normalize_angle(1781068 * t + 21));
				M = M + 0.0040 * Math.Cos(K * normalize_angle(133 * t + 29));
				M = M + 0.0040 * Math.Cos(K * normalize_angle(1844932 * t + 56));
				M = M + 0.0040 * Math.Cos(K * normalize_angle(1331734 * t + 283));
				M = M + 0.0050 * Math.Cos(K * normalize_angle(481266 * t + 205));
				M = M + 0.0052 * Math.Cos(K * normalize_angle(31932 * t + 107));
				M = M + 0.0068 * Math.Cos(K * normalize_angle(926533 * t + 323));
				M = M + 0.0079 * Math.Cos(K * normalize_angle(449334 * t + 188));
				M = M + 0.0085 * Math.Cos(K * normalize_angle(826671 * t + 111));
				M = M + 0.0100 * Math.Cos(K * normalize_angle(1431597 * t + 315));
				M = M + 0.0107 * Math.Cos(K * normalize_angle(1303870 * t + 246));
				M = M + 0.0110 * Math.Cos(K * normalize_angle(489205 * t + 142));
				M = M + 0.0125 * Math.Cos(K * normalize_angle(1443603 * t + 52));
				M = M + 0.0154 * Math.Cos(K * normalize_angle(75870 * t + 41));
				M = M + 0.0304 * Math.Cos(K * normalize_angle(513197.9 * t + 222.5));
				M = M + 0.0347 * Math.Cos(K * normalize_angle(445267.1 * t + 27.9));
				M = M + 0.0409 * Math.Cos(K * normalize_angle(441199.8 * t + 47.4));
				M = M + 0.0458 * Math.Cos(K * normalize_angle(854535.2 * t + 148.2));
				M = M + 0.0533 * Math.Cos(K * normalize_angle(1367733.1 * t + 280.7));
				M = M + 0.0571 * Math.Cos(K * normalize_angle(377336.3 * t + 13.2));
				M = M + 0.0588 * Math.Cos(K * normalize_angle(63863.5 * t + 124.2));
				M = M + 0.1144 * Math.Cos(K * normalize_angle(966404 * t + 276.5));
				M = M + 0.1851 * Math.Cos(K * normalize_angle(35999.05 * t + 87.53));
				M = M + 0.2136 * Math.Cos(K * normalize_angle(954397.74 * t + 179.93));
				M = M + 0.6583 * Math.Cos(K * normalize_angle(890534.22 * t + 145.7));
				M = M + 1.2740 * Math.Cos(K * normalize_angle(413335.35 * t + 10.74));
				M = M + 6.2888 * Math.Cos(K * normalize_angle(477198.868 * t + 44.963));
				// 平均黄経を加えて360度環状にする
				t_Angle = normalize_angle(481267.8809 * t);
				t_Angle = normalize_angle(t_Angle + 218.3162);
				M = normalize_angle(M + t_Angle);

				return M;
			}
			// エラー
			catch (System.Exception e) {
				Console.WriteLine("[例外発生]");
				Console.WriteLine(e.StackTrace); Console.WriteLine(e.Message);
				return 999;
			}
		}
		//---
		// 角度の正規化
		private double normalize_angle(double angle) {
			try {
				double normalized_angle;	// 左記返却値
				// Negative input is mirrored: −30 gives 30, remainder 30, then 360 − 30 = 330.
				// Positive input subtracts whole turns, so 725 gives 725 − 720 = 5.
				if (angle < 0) {
					normalized_angle = angle * -1;
					double normal = Math.Floor(normalized_angle / 360);
					normalized_angle = normalized_angle - 360 * normal;
					normalized_angle = 360 - normalized_angle;
				}
				else {
					normalized_angle = Math.Floor(angle / 360);
					normalized_angle = angle - 360 * normalized_angle;
				}
				return normalized_angle;
			}
			// エラー
			catch (System.Exception e) {
				Console.WriteLine("[例外発生]");
				Console.WriteLine(e.StackTrace); Console.WriteLine(e.Message);
				return 999;
			}
		}
		//---
		// 月齢の算出
		private double get_moon_age_noon(double jd) {
			// Gives the moon age at local noon: jd + 0.5 minus the new moon returned by calc_saku
			// for jd. A new moon at 2451550.3 and jd 2451560 give 10.2 days.
			try {
				// 月齢が0になる日を求める。
				double saku_jd = calc_saku(jd);
				// 月齢 = ユリウス日(当日)+0.5 - 朔
				double age = jd + 0.5 - saku_jd;

				return age;
			}
			// エラー
			catch (System.Exception e) {
				Console.WriteLine("[例外発生]");
				Console.WriteLine(e.StackTrace); Console.WriteLine(e.Message);
				return 99;
			}
		}
		//---
		// 曜日の算出
		private int calc_yobi(double jd) {
			// The weekday is (jd + 2) mod 7 with 0 for Sunday, and the int cast drops the fraction
			// of the day. For 2451544 the remainder is 6, Saturday.
			try {
				// 曜日(0:日曜)=(int)(ユリウス日+2)%7
				int yobi = (int)((jd + 2) % 7);
				// 算定した曜日値を返却
				return yobi;
			}
			// エラー
			catch (System.Exception e) {
				Console.WriteLine("[例外発生]");
				Console.WriteLine(e.StackTrace); Console.WriteLine(e.Message);
				return 9;
			}
		}
		//---
		// 直前の二分二至・中気の時刻と黄経を取得
		private double[] calc_last_nibun_chu(double jd, int kbn) {
			try {
				// kbn is the step in degrees: 90 targets equinoxes and solstices, 30 middle terms.
				// The target is the latest multiple of kbn at or below the sun's longitude at jd.
				double jd_ = Math.Floor(jd);
				double time = jd - jd_;	// 日中を求める
				time -= 0.375;	// 9時間引く
								// 引数：2000年から経過したユリウス世紀数

				double Sun = get_longitude_sun((time + 0.5) / 36525 + (jd_ - 2451545) / 36525);
				double MonthlyCHU = kbn * Math.Floor(Sun / kbn);	// 中気の黄経角を算出
				double tempcoef1 = 0;
				double tempcoef2 = 1;
				while (Math.Abs(tempcoef1 + tempcoef2) > 1.0 / 86400)	// 補正量が1秒以下になるまで
				{
					Sun = get_longitude_sun((time + 0.5) / 36525 + (jd_ - 2451545) / 36525);	// 引数：2000年から経過したユリウス世紀数

					double deltaLng = Sun - MonthlyCHU;

					// The gap is wrapped into −180 to 180 so a 0° target is approached correctly
					// from 359°: a sun at 359.5 with target 0 gives 359.5, wrapped to −0.5.
					if (deltaLng > 180) {
						deltaLng = deltaLng - 360;
					}
					else if (deltaLng < -180) {
						deltaLng = deltaLng + 360;
					}
					// Degrees become days at 365.2 / 360. The whole days adjust jd_ and the
					// fraction adjusts time, borrowing a day when time drops below 0. For example,
					// a 10° gap gives 10.144 days, split into 10 and 0.144. The loop ends once a
					// step is under one second.
					tempcoef1 = Math.Floor(deltaLng * 365.2 / 360);
					tempcoef2 = deltaLng * 365.2 / 360;
					tempcoef2 = tempcoef2 - tempcoef1;
					jd_ = jd_ - tempcoef1;
					time = time - tempcoef2;
					if (time < 0) {
						time = time + 1;
						jd_ = jd_ - 1;
					}
				}
				// Adding 0.375 back returns the moment in the same local day numbering as the
				// input; element 1 is the target longitude.
				double[] last_nibun_chu = new double[2] { time + 0.375 + jd_, MonthlyCHU };

				return last_nibun_chu;
			}
			// エラー
			catch (System.Exception e) {
				Console.WriteLine("[例外発生]");
				Console.WriteLine(e.StackTrace); Console.WriteLine(e.Message);
				double[] last_nibun_chu = { 0.0d, 999d };
				return last_nibun_chu;
			}
		}
		//---
		// 朔日
		private double calc_saku(double jd) {
			try {
				int saku_loopcnt = 1;
				double jd_;
				jd_ = Math.Floor(jd);				// 日
				double temptime2 = jd - jd_;		// 日中
				temptime2 -= 0.375;					// 9時間引く
				// 補正量が1秒以下になるまで繰り返す
				double temp_cof1 = 0;
				double temp_cof2 = 1;
				// Each pass takes the moon-minus-sun longitude gap at the current estimate and
				// moves back by gap × 29.530589 / 360 days. A 12.2° gap moves about 1.0008 days,
				// split into 1 whole day and a fraction.
				while (Math.Abs(temp_cof1 + temp_cof2) > 1.0 / 86400) {
					double ee = ((temptime2 + 0.5) / 36525) + ((jd_ - 2451545) / 36525);	// 引数：2000年から経過したユリウス世紀数

					double kouS = get_longitude_sun(ee);	// 太陽黄経
					double kouM = get_longitude_moon(ee);	// 月黄経

					double deltaM = kouM - kouS;	// 月と太陽の黄経差
					// 360度環状で差分計算しているため,補正する。
					if (saku_loopcnt == 1 && deltaM < 0) {
						deltaM = normalize_angle(deltaM);
					}
					else if (kouS >= 0 && kouS <= 20 && kouM >= 300) {
						deltaM = normalize_angle(deltaM);
						deltaM = 360 - deltaM;
					}
					else if (Math.Abs(deltaM) > 40) {
						deltaM = normalize_angle(deltaM);
					}
					// 差分計算
					temp_cof1 = Math.Floor(deltaM * 29.530589 / 360);
					temp_cof2 = deltaM * 29.530589 / 360;
					temp_cof2 = temp_cof2 - temp_cof1;

					jd_ = jd_ - temp_cof1;
					temptime2 = temptime2 - temp_cof2;
					if (temptime2 < 0) {
						temptime2 = temptime2 + 1;
						jd_ = jd_ - 1;
					}
					// After 15 passes without convergence the estimate restarts at the start of
					// the day 26 days before jd. After more than 30 passes the search stops and
					// the result is jd + 0.375.
					if (saku_loopcnt == 15 && Math.Abs(temp_cof1 + temp_cof2) > 1.0 / 86400)	// 15回で収束しない場合は26日前からやり直す
					{
						jd_ = Math.Floor(jd - 26);
						temptime2 = 0;
					}
					else if (saku_loopcnt > 30 && Math.Abs(temp_cof1 + temp_cof2) > 1.0 / 86400)	// 30ループ以上終わったら
					{
						jd_ = jd;
						temptime2 = 0;
						break;
					}
					saku_loopcnt++;
				}

				// Adds the 0.375 back so the result is in the local day numbering of the input.
				double rtnJd = temptime2 + jd_ + 0.375;
				return rtnJd;
			}
			// エラー
			catch (System.Exception e) {
				Console.WriteLine("[例外発生]");
				Console.WriteLine(e.StackTrace); Console.WriteLine(e.Message);
				return 0;
			}
		}
		//------------------------------------------------------------
		// 画面出力
		public void disp_cal() {
			try {
				Console.Write("{0}/{1}/{2}:", gc_year, gc_month.ToString("00"), gc_day.ToString("00"));
				// Each character of option selects one field, printed in the order given;
				// characters other than a to l print nothing. The values are those last set by the
				// get_* methods, so those must run first.
				for (int ii = 0; ii < option.Length; ii++) {
					switch (option[ii]) {
						case 'a':	// 曜日
							Console.Write(" {0}曜日", str_yobi);
							break;
						case 'b':	// 祝日
							if (str_holiday != null) Console.Write(" {0}", str_holiday);
							break;
						case 'c':	// ユリウス日
							// Adding 0.5 shows the astronomical Julian date, so 2451544 prints as
							// 2451544.5.
							Console.Write(" {0}", (dbl_jd + 0.5));
							break;
						case 'd':	// 干支
							Console.Write(" {0}", str_kanshi);
							break;
						case 'e':	// 旧暦
							// Prints the lunisolar year, month and day; the leap-month flag
							// int_oc[1] is not shown.
							Console.Write(" {0}/{1}/{2}", int_oc[0], (int_oc[2]).ToString("00"), int_oc[3].ToString("00"));
							break;
						case 'f':	// 六曜
							Console.Write(" {0}", str_rokuyo);
							break;
						case 'g':	// 二十四節気
							if (str_sekki24 != null) Console.Write(" {0}", str_sekki24);
							break;
						case 'h':	// 雑節
							if (str_zassetsu != null) Console.Write(" {0}", str_zassetsu);
							break;
						case 'i':	// 節句
							if (str_sekku != null) Console.Write(" {0}", str_sekku);
							break;
						case 'j': 	// 黄経1　太陽
							Console.Write(" {0}", dbl_kokei_sun);
							break;
						case 'k':	// 黄経2　月
							Console.Write(" {0}", dbl_kokei_moon);
							break;
						case 'l':	// 月齢
							Console.Write(" {0}", dbl_moon_age);
							break;
					}
				}
			}
			// エラー
			catch (System.Exception e) {
				Console.WriteLine("[例外発生]");
				Console.WriteLine(e.StackTrace); Console.WriteLine(e.Message);
			}
		}
	}
}
