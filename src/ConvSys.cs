/*
 * Loads one block of dialogue from a CSV text resource and plays it page by page in a GUITexture
 * window, with typewriter text and two-way choices. read must run first. It cuts out the lines
 * between the "@event<n>" and "@/event<n>" markers, parses them into Conversation records, and
 * places the window and its child text, choice, next-button and portrait objects. kaiwa is then
 * called every frame. It fades the window in, reveals text or shows choices, and waits for clicks.
 * It returns false once the conversation closes, leaving any end code in flag.
 */
using System.Collections.Generic;
using UnityEngine;
	
	
	public class ConvSys : MonoBehaviour {
		public bool isConv;
		public int flag;
		
		public struct Conversation
		{ 
			public int line_num;  // 行数
			public string syubetu;  // 種別
			public int character;  // キャラクター
			public string con; // 文字内容
		};
		
		public bool isFade = true;
		/// <summary>
		/// The threshold that cTime must reach. cTime gains 70 per second, so at 60 fps it adds
		/// about 1.17 a frame and a cspeed of 1 reveals one character per frame.
		/// </summary>
		public float cspeed = 1.0f;
		/// <summary>
		/// Index into Conv of the current page. Choices may set it directly.
		/// </summary>
		public int pagecount;
		public int ccount = 0;
		public float cTime = 0f;
		/// <summary>
		/// True once the page is fully shown or its choices are up. kaiwa then switches from
		/// revealing text to waiting for a click.
		/// </summary>
		public bool pageend = false;
		
		public GameObject tex;
		public GameObject sentaku1;
		public GameObject sentaku2;
		public GameObject next;
		public GameObject chara;
		
		public string sentakusi1;
		public string sentakusi2;
		
		private static Dictionary<string,int> m;
		private static Dictionary<string,int> n;
		
		public int connum;
		public Conversation[] Conv;
		
		//会話ファイルの読み込みと整形
		public void read(string Filename,int evenum,int position){
			TextAsset csv=(TextAsset)Resources.Load(Filename);//会話ファイルを取得
			string csvString = csv.text;//取得した会話ファイルをテキスト化
			
			//テキストからイベント番号の位置を見つける
			int s = csvString.IndexOf("@event"+evenum.ToString());
			
			//テキストからイベント番号の部分を取る
			string tem = "@event" + evenum.ToString();
			
			//取れた文字列/番号+2の文字数でイベントの始まりを検知する
			int start = s + tem.Length + 2;
			
			//テキストから終了命令の位置を見つける
			int e = csvString.IndexOf("@/event"+evenum.ToString());
			
			//終了命令を含まない文章を見つける
			int len = e - start - 2;
			// If either marker is missing, IndexOf returns -1, start or len becomes wrong, and
			// Substring throws. The two characters after the opening marker and before the closing
			// one are skipped.
			string con = csvString.Substring(start,len);
			
			//改行文字を基準に一つ一つのセリフをうまく取れる配列を作る
			string[] conArray = con.Split("\n"[0]);
			
			// Gives one record per line, so every line in the block, including the last, must hold
			// three commas or parsing throws.
			Conv = new Conversation[conArray.Length];
			//配列ぶん読んで取れるだけ入れる
			for(int i=0;i<=conArray.Length-1;i++) {
				string tmp=string.Empty;
				int first = 0;//切ってく文字列開始部分
				int last = conArray[i].IndexOf(',');//切ってく文字列終了部分
				
				//切ってく部分を切ってって
				tmp = conArray[i].Substring(first,last);
				Conv[i].line_num = int.Parse(tmp);
				first = last + 1;
				// Turns the next comma's index into a length counted from first. first += last + 1
				// then steps past that comma.
				last = conArray[i].IndexOf(',',first) - first;
				tmp = conArray[i].Substring(first,last);
				Conv[i].syubetu = tmp;
				first +=  last + 1;
				last = conArray[i].IndexOf(',',first) - first;
				tmp = conArray[i].Substring(first,last);
				// Drops the first 6 characters of the third field before parsing, so a field such
				// as ABCDEF2 gives 2.
				tmp = tmp.Substring(6);
				Conv[i].character = int.Parse(tmp);
				first +=  last + 1;
				// The text is everything after the third comma, so it may itself contain commas.
				// Literal "\n" pairs become real line breaks.
				tmp = conArray[i].Substring(first);
				Conv[i].con = tmp;
				Conv[i].con = Conv[i].con.Replace("\\n","\n");
			}
			//ウィンドウの出現位置を指定する
			switch(position){
			case 1:
				Rect Win1 = new Rect(-Screen.width/2.2f,Screen.height*0.08f,Screen.width*0.75f,Screen.height*0.28f);
				Debug.Log(Win1.y);
				guiTexture.pixelInset = Win1;
				break;
			
			case 2:
				Rect Win2 = new Rect(-Screen.width/2.2f,-(Screen.height*0.28f)/2,Screen.width*0.75f,Screen.height*0.28f);
				guiTexture.pixelInset = Win2;
				break;
			
			case 3:
				Rect Win3 = new Rect(-Screen.width/2.2f,-Screen.height/2.2f,Screen.width*0.75f,Screen.height*0.28f);
				guiTexture.pixelInset = Win3;
				break;
			default:
				break;
			}
			
			//会話テキストの出現位置
		    tex = transform.FindChild("text").gameObject;
			// Anchors the text 1/40 of the window width from its left edge and 1/20 of its height
			// below its top. The font is width/25, so 57 for a 1440-wide window.
			tex.guiText.pixelOffset = new Vector2(guiTexture.pixelInset.x + guiTexture.pixelInset.width/40,guiTexture.pixelInset.y + guiTexture.pixelInset.height - guiTexture.pixelInset.height/20);
			tex.guiText.fontSize = (int)guiTexture.pixelInset.width/25;
			
			//選択肢の出現位置(一つ目)
			sentaku1 = transform.FindChild("sentaku1").gameObject;
			sentaku1.guiText.pixelOffset = new Vector2(tex.guiText.pixelOffset.x+guiTexture.pixelInset.width/20,tex.guiText.pixelOffset.y);
			sentaku1.guiText.fontSize = (int)guiTexture.pixelInset.width/20;
			
			//選択肢の出現位置(二つ目)
			sentaku2 = transform.FindChild("sentaku2").gameObject;
			// Sits width/20 + width/100 below the first choice, which is 86 pixels for a 1440-wide
			// window.
			sentaku2.guiText.pixelOffset = new Vector2(tex.guiText.pixelOffset.x+guiTexture.pixelInset.width/20,tex.guiText.pixelOffset.y-guiTexture.pixelInset.width/20-guiTexture.pixelInset.width/100);
			sentaku2.guiText.fontSize = (int)guiTexture.pixelInset.width/20;
			
			//次へ進むためのボタンの画像と位置指定
			next = transform.FindChild("next").gameObject;
			// A square of width/20 placed in the window's bottom-right corner.
			Rect next_pos = new Rect(guiTexture.pixelInset.x+guiTexture.pixelInset.width - guiTexture.pixelInset.width /20, guiTexture.pixelInset.y,
										guiTexture.pixelInset.width/20, guiTexture.pixelInset.width/20);
			next.guiTexture.pixelInset = next_pos;
			
			//立ち絵の画像と位置指定
			chara = transform.FindChild("chara").gameObject;
			// A square 20% of the screen width, placed just right of the window.
			Rect chara_pos = new Rect(guiTexture.pixelInset.x + guiTexture.pixelInset.width,guiTexture.pixelInset.y,Screen.width*0.2f,Screen.width*0.2f);
			chara.guiTexture.pixelInset = chara_pos;
		}
		
		public void init() {
			
		}
		
		//会話処理
		public bool kaiwa() {
			guiTexture.enabled = true;//ウィンドウを出現させる
			
			//文章が一行終わったら
			if(!pageend) {
				if(isFade) {//会話窓のフェードイン
					tex.guiText.enabled = false;
					// Alpha rises 0.03 per call, counted in frames rather than time. Starting from
					// 0, it reaches 0.45 after about 15 calls.
					guiTexture.color = new Color(guiTexture.color.r,guiTexture.color.g,guiTexture.color.b,guiTexture.color.a + 0.03f);
					if(guiTexture.color.a >= 0.45f) {
						tex.guiText.enabled = true;
						chara.guiTexture.enabled = true;
						isFade = false;
					}
				}
				
				if(!isFade) {
					//会話文章かそれとも選択肢かを分ける
					switch (Conv[pagecount].syubetu) {
					case "@mes": /* 会話 */						
						if(cTime < cspeed && ccount <= Conv[pagecount].con.Length) {
							// Shows the first ccount characters of the page.
							tex.guiText.text = Conv[pagecount].con.Substring(0,ccount);
							//文章表示スピード調整
							cTime += 70.0f * Time.deltaTime;
							if(cTime >= cspeed) {
								cTime = 0f;
								ccount++;
								
								//文章が終わったら
								if(ccount > Conv[pagecount].con.Length) {
									cTime = 0f;
									next.guiTexture.enabled = true;
									pageend = true;
								}
								
								//改行処理
								if(ccount < Conv[pagecount].con.Length && Conv[pagecount].con.Substring(ccount , 1) == "\n" ) {
									ccount++;
								}
								
								//会話の終了処理
								if(ccount < Conv[pagecount].con.Length - 3 && Conv[pagecount].con.Substring(ccount-1,4) == "@end") {
									int length = Conv[pagecount].con.Length - (ccount + 3);
									if(int.Parse(Conv[pagecount].con.Substring(ccount + 3,length)) != 0) {
										flag = int.Parse(Conv[pagecount].con.Substring(ccount + 3,length));
									}
									pagecount = Conv.Length-1;
									pageend = true;
								}
							}
						}
						break;
						
					case "@sel": /* 選択肢 */
						tex.guiText.text = string.Empty;
						// A choice page holds two lines, each "label@target". Only the label
						// before the '@' is shown. Each line needs an '@', or Substring throws.
						string[] tmp = Conv[pagecount].con.Split("\n"[0]);
						sentakusi1 = tmp[0];
						sentakusi2 = tmp[1];
						//飛ぶ会話番号を切り分ける処理
						int sindex = sentakusi1.IndexOf("@") + 1;
						sentaku1.guiText.text = sentakusi1.Substring(0,sindex - 1); 	
						sindex = sentakusi2.IndexOf("@") + 1;
						sentaku2.guiText.text = sentakusi2.Substring(0,sindex - 1);
						sentaku1.guiText.enabled = true;	
						sentaku2.guiText.enabled = true;
						pageend = true;
						break;
					default:
						break;
					}
				}
			}
			
			if(pageend) {
				//次の会話へ行くボタンを押せば行けるところまで
				switch (Conv[pagecount].syubetu) {
				case "@mes":
					if(Input.GetMouseButtonDown(0)) {
						// A click on any page but the last resets the reveal and fade and moves to
						// the next page. A click on the last page closes everything.
						if(pagecount < Conv.Length-1) {
							next.guiTexture.enabled = false;
							sentaku1.guiText.enabled = false;
							sentaku2.guiText.enabled = false;
							pagecount++;
							ccount = 0;
							isFade = true;
							guiTexture.color = new Color(guiTexture.color.r,guiTexture.color.g,guiTexture.color.b,0);
							pageend = false;
						}
						else if(pagecount >= Conv.Length-1) {
							ccount = 0;
							cTime = 0f;
							pagecount = 0;
							tex.guiText.enabled = false;
							sentaku1.guiText.enabled = false;	
							sentaku2.guiText.enabled = false;
							next.guiTexture.enabled = false;
							guiTexture.enabled = false;
							chara.guiTexture.enabled = false;
							isFade = true;
							guiTexture.color = new Color(guiTexture.color.r,guiTexture.color.g,guiTexture.color.b,0);
							pageend = false;
							isConv = false;
							return false;
						}
					}
					break;
					
				case "@sel":
					//選択肢を押すと行く会話イベントの処理
					if(Input.GetMouseButtonDown(0)) {
						if(sentaku1.guiText.HitTest(Input.mousePosition)) {
							if(sentakusi1.IndexOf("@end") != -1) {
								// A choice containing "@end" closes the conversation. Any nonzero
								// number after it is stored in flag.
								int length = sentakusi1.Length - (sentakusi1.IndexOf("@end") + 4);
								if(int.Parse(sentakusi1.Substring(sentakusi1.IndexOf("@end") + 4,length)) != 0) {
									flag = int.Parse(sentakusi1.Substring(sentakusi1.IndexOf("@end") + 4,length)); 
								}
				
								ccount = 0;
								cTime = 0f;
								pagecount = 0;
								tex.guiText.enabled = false;
								sentaku1.guiText.enabled = false;
								sentaku2.guiText.enabled = false;
								next.guiTexture.enabled = false;
								guiTexture.enabled = false;
								chara.guiTexture.enabled = false;
								isFade = true;
								guiTexture.color = new Color(guiTexture.color.r,guiTexture.color.g,guiTexture.color.b,0);
								pageend = false;
								isConv = false;
								return false;
							}
							else if(sentakusi1.IndexOf("@end") == -1 ) {
								// Otherwise the number after '@' is a 1-based position in Conv,
								// not a line_num. For example, "Yes@5" goes to Conv[4] and fades
								// in again.
								int sindex = sentakusi1.IndexOf("@") + 1;
								int length = sentakusi1.Length - sindex;
								string sentaku = sentakusi1.Substring(sindex,length);
								int pindex = int.Parse(sentaku);
								sentaku1.guiText.enabled = false;
								sentaku2.guiText.enabled = false;
								ccount = 0;
								cTime = 0f;
								isFade = true;
								guiTexture.color = new Color(guiTexture.color.r,guiTexture.color.g,guiTexture.color.b,0);
								pageend = false;
								pagecount = pindex-1;
							}
						}
						if(sentaku2.guiText.HitTest(Input.mousePosition)) {
							if(sentakusi2.IndexOf("@end") != -1) {
								int length = sentakusi2.Length - (sentakusi2.IndexOf("@end") + 4);
								if(int.Parse(sentakusi2.Substring(sentakusi2.IndexOf("@end") + 4,length)) != 0) {
									flag = int.Parse(sentakusi2.Substring(sentakusi2.IndexOf("@end") + 4,length)); 
								}
			
								ccount = 0;
								cTime = 0f;
								pagecount = 0;
								tex.guiText.enabled = false;
								sentaku1.guiText.enabled = false;
								sentaku2.guiText.enabled = false;
								next.guiTexture.enabled = false;
								guiTexture.enabled = false;
								chara.guiTexture.enabled = false;
								isFade = true;
								guiTexture.color = new Color(guiTexture.color.r,guiTexture.color.g,guiTexture.color.b,0);
								pageend = false;
								isConv = false;
								return false;
							}
							else if(sentakusi2.IndexOf("@end") == -1 ) {
								int sindex = sentakusi2.IndexOf("@") + 1;
								int length = sentakusi2.Length - sindex;
								string sentaku = sentakusi2.Substring(sindex,length);
								int pindex = int.Parse(sentaku);
								sentaku1.guiText.enabled = false;
								sentaku2.guiText.enabled = false;
								ccount = 0;
								cTime = 0f;
								isFade = true;
								guiTexture.color = new Color(guiTexture.color.r,guiTexture.color.g,guiTexture.color.b,0);
								pageend = false;
								pagecount = pindex-1;
							}
						}
					}
					break;
					
				default:
					break;
				}
			} 
	   		// Reached on every call that did not close the conversation.
	   		isConv = true;
			return true;
		}
}
