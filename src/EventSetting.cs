/*
 * Holds all scripted dialogue as static data: a dictionary of thirty-one numbered entries, plus
 * three separate entries named opening, ending1 and ending2, each an instance of the nested
 * EventSettingBase class. No logic runs here, because static field initializers build every value
 * before the class is first used, and callers read the fields directly. Each dialogue line is one
 * string of five comma-separated fields, so whatever consumes talk must split and trim these
 * strings itself. Numbered entries fill id, title1, title2 and talk, while the three extra entries
 * fill only talk.
 */
using System.Collections.Generic;

/// <summary>
/// EventSetting has no instance members, and all data lives in public static fields reached as
/// EventSetting.eventSetting, EventSetting.opening and so on. Every reader therefore shares the
/// same entry objects and the same string arrays, so a change made through one reference is seen by
/// all later readers for the rest of the process. Static fields are initialized in textual order,
/// but none of these initializers reads another field, so their order can be changed freely.
/// EventSettingBase is declared at the bottom and used above it, which C# allows.
/// </summary>
public class EventSetting
{
    /// <summary>
    /// Keys run from 1 to 31 with no gaps. Each entry's id repeats its key by hand, so adding or
    /// renumbering an entry means editing both. The indexer throws KeyNotFoundException for a
    /// missing key such as 0 or 32, so code that probes should use TryGetValue or ContainsKey. Each
    /// talk string has four ASCII commas. Its fields are: enemy or charlotte, a second token that
    /// is empty on enemy lines, an optional numbered token, normal, big or big2, and then a
    /// bracketed tag plus the text. Enemy lines always carry [76470a], and charlotte lines carry
    /// [000000], [cb0000] or, in entry 19 only, [1147c2].
    /// </summary>
    public static Dictionary<int, EventSettingBase> eventSetting = new Dictionary<int, EventSettingBase>()
    {
        {
            1,
            new EventSettingBase
            {
                id = 1,
                title1 = "第1のボス",
                title2 = "勇者の名",
                talk = new string[] 
                {
                    "enemy    ,        ,     ,normal, [76470a]ゲームで名前をつけて下さいと言われると迷います。",
                    "enemy    ,        ,     ,normal, [76470a]もう一番多く付けられている名前でいいやってあきらめました",
                    "charlotte, Warai  , a29_,normal, [000000]一番多く付けられた勇者の名を教えてあげるわ",
                    "charlotte, Ikari  , a30_, big  , [000000]勇者「ああああ」よ！！！",
                }
            }
        },
        {
            2,
            new EventSettingBase
            {
                id = 2,
                title1 = "第2のボス",
                title2 = "世界一のパン屋さん",
                talk = new string[] 
                {
                    "enemy    ,        ,     ,normal, [76470a]この世界で一番のパン屋さんになる！",
                    "enemy    ,        ,     ,normal, [76470a]最近お漬物もお店に置いてるんです。",
                    "charlotte,Nigawarai,a31_,normal, [000000]パンとお漬物って、あんまり見ない組み合わせですね",
                    "enemy    ,        ,     ,normal, [76470a]今度は文房具も置いてみようかなって思ってます。便利ですし",
                    "charlotte, Ikari  , a32_, big  , [cb0000]パンだけに集中しなさい！！",
                }
            }
        },
        {
            3,
            new EventSettingBase
            {
                id = 3,
                title1 = "第3のボス",
                title2 = "トランプとしての本音",
                talk = new string[] 
                {
                    "enemy    ,        ,     ,normal, [76470a]どのお客さんを勝たせるか迷っています",
                    "enemy    ,        ,     ,normal, [76470a]私はトランプとして、公平でなければなりません",
                    "enemy    ,        ,     ,normal, [76470a]そんな私でも迷いが生じる時があります",
                    "charlotte, Hohoemi, a33_,normal, [000000]どんな時に迷ったりするんですか？",
                    "enemy    ,        ,     ,normal, [76470a]胸元の開いたドレスを来た女性が来た時！！",
                    "charlotte, Ikari  , a34_, big  , [cb0000]別にあなた迷ってないでしょ！！",
                }
            }
        },
        {
            4,
            new EventSettingBase
            {
                id = 4,
                title1 = "第4のボス",
                title2 = "ゲームを作りたい",
                talk = new string[] 
                {
                    "enemy    ,        ,     ,normal, [76470a]ゲームを作ってみたいと迷っています",
                    "charlotte, Warai  , a35_,normal, [000000]作ってみればいいじゃない",
                    "enemy    ,        ,     ,normal, [76470a]絵も描けないし、プログラミングもできないから",
                    "enemy    ,        ,     , big  , [76470a]企画をやろうと思ってます",
                    "charlotte,Nigawarai,a36_, big  , [000000]あのねぇ！ ",
                    "charlotte, Ikari  , a37_, big  , [000000]何もできないから、企画って言う考えはやめなさい！！",
                }
            }
        },
        {
            5,
            new EventSettingBase
            {
                id = 5,
                title1 = "第5のボス",
                title2 = "利き手",
                talk = new string[] 
                {
                    "enemy    ,        ,     ,normal, [76470a]左利きのほうがカッコイイかなと思って",
                    "enemy    ,        ,     ,normal, [76470a]日常生活は左手でお箸を持ったりしています。",
                    "charlotte, Hohoemi, a38_,normal, [000000]左利きってちょっと特別感あるよね。効果はあったの？",
                    "enemy    ,        ,     ,normal, [76470a]そしたら、右手があんまり上手く使えなくなったんです。",
                    "charlotte, Odoroki,     , big  , [000000]？？",
                    "enemy   ,        ,     , big  , [76470a]つまり、利き手が無くなったんです！！",
                    "charlotte,Nigawarai, a39_, big  , [cb0000]今すぐ、左利きをあきらめなさい！！",
                }
            }
        },
        {
            6,
            new EventSettingBase
            {
                id = 6,
                title1 = "第6のボス",
                title2 = "アーティストになりたい",
                talk = new string[] 
                {
                    "enemy    ,        ,     , big  , [76470a]ドームを満員にするアーティストになる",
                    "charlotte, Hohoemi, a40_,normal, [000000]迷いがないですね",
                    "enemy    ,        ,     ,normal, [76470a]ただ、ギターも弾けないし、ピアノも弾けないから",
                    "enemy    ,        ,     , big  , [76470a]ヴォーカルをやります！！",
                    "charlotte,Nigawarai,a41_, big  , [000000]だから！！",
                    "charlotte, Ikari  , a42_, big  , [cb0000]何もできないから歌うっていう考えはやめなさい！！",
                }
            }
        },
        {
            7,
            new EventSettingBase
            {
                id = 7,
                title1 = "第7のボス",
                title2 = "買い替え時",
                talk = new string[] 
                {
                    "enemy    ,        ,     ,normal, [76470a]そろそろ新しいスマホにしたいんですが",
                    "enemy    ,        ,     ,normal, [76470a]すぐに新機種が発表されるかも…",
                    "enemy    ,        ,     ,normal, [76470a]そんなこと考えてずっとスマホの買い替えができません",
                    "charlotte, Hohoemi, a43_,normal, [000000]スマホは買いたい時が買い時よ。",
                    "enemy    ,        ,     ,normal, [76470a]この国でこんなにも迷わない人がいるなんて…",
                    "enemy    ,        ,     ,normal, [76470a]あなたと戦うかどうか迷います。。。",
                    "charlotte, Odoroki, a44_, big  , [cb0000]話が進まないから取り敢えず戦うわよ！！",
                }
            }
        },
        {
            8,
            new EventSettingBase
            {
                id = 8,
                title1 = "第8のボス",
                title2 = "究極の２択",
                talk = new string[] 
                {
                    "enemy    ,        ,     , big  , [76470a]ビーフORチキンが決められない…",
                    "enemy    ,        ,     ,normal, [76470a]即答を求める簡単な問じゃないんだ！",
                    "charlotte,Nigawarai,a45_,normal, [000000]直感でいいじゃないですか",
                    "enemy    ,        ,     ,normal, [76470a]チキンの方がヘルシーな感じもするし",
                    "enemy    ,        ,     ,normal, [76470a]ビーフの方が美味しい気もする",
                    "enemy    ,        ,     ,normal, [76470a]そもそもビーフというのは品種によってもだね・・・",
                    "charlotte, Ikari  , a46_, big  , [cb0000]あなたの注文は、ライスのみにしておいたから！！",
                }
            }
        },
        {
            9,
            new EventSettingBase
            {
                id = 9,
                title1 = "第9のボス",
                title2 = "乗せる？乗せない？",
                talk = new string[]  
                {
                    "enemy    ,        ,     ,normal, [76470a]ラーメンにチャーシューを乗せるか乗せないかで、",
                    "enemy    ,        ,     ,normal, [76470a]1時間ほど迷っています",
                    "charlotte, Odoroki, a47_,normal, [000000]そんなことでそこまで迷ってるんですか！？",
                    "enemy    ,        ,     ,normal, [76470a]チャーシューって多すぎると、逆にラーメンの風味を落としますし…",
                    "charlotte,Nigawarai,a48_,normal, [000000]食券買うのを後ろで待っている人たちのためにも",
                    "charlotte, Ikari  , a49_, big  , [cb0000]あなたをここで倒す！！",
                }
            }
        },
        {
            10,
            new EventSettingBase
            {
                id = 10,
                title1 = "第10のボス",
                title2 = "迷わない！",
                talk = new string[] 
                {
                    "enemy    ,        ,     ,normal, [76470a]借金したお金でギャンブルをやることに",
                    "enemy    ,        ,     , big  , [76470a]迷いがない！！",
                    "enemy    ,        ,     , big2  , [76470a]ドン！！",
                    "charlotte, Odoroki, a50_, big  , [cb0000]お願いだからそこは迷って！！",
                }
            }
        },
        {
            11,
            new EventSettingBase
            {
                id = 11,
                title1 = "第11のボス",
                title2 = "天職",
                talk = new string[] 
                {
                    "enemy    ,        ,     ,normal, [76470a]劇団を立ち上げて食っていこうと思ってます",
                    "charlotte, Odoroki, a51_,normal, [000000]元々ギターで食べて行きたかったんじゃないの？",
                    "enemy    ,        ,     ,normal, [76470a]本当にやりたかったことは、劇団って気づいちゃったんです",
                    "enemy    ,        ,     ,normal, [76470a]その前にやってた、バルーンアーティストでもなかったし",
                    "enemy    ,        ,     ,normal, [76470a]シルバーアクセサリーデザイナーでもなかった",
                    "charlotte,Nigawarai, a52_, big , [000000]迷走しすぎじゃない！！",
                }
            }
        },
        {
            12,
            new EventSettingBase
            {
                id = 12,
                title1 = "第12のボス",
                title2 = "心理戦",
                talk = new string[] 
                {
                    "enemy    ,        ,     ,  big , [76470a]ア・ウか…",
                    "enemy    ,        ,     ,  big , [76470a]イ・エか…",
                    "charlotte, Hohoemi, a53_,normal, [000000]何の話ですか？",
                    "enemy    ,        ,     ,normal, [76470a]テストの選択問題で2つ選べという問題を解いているんです。",
                    "enemy    ,        ,     ,normal, [76470a]出題者の心理的にはア・イを「答え」にはしないはず",
                    "enemy    ,        ,     ,normal, [76470a]答えは一つ飛ばしなんです",
                    "charlotte, Odoroki, a54_,  big , [000000]ちゃんと勉強しなさい！！",
                }
            }
        },
        {
            13,
            new EventSettingBase
            {
                id = 13,
                title1 = "第13のボス",
                title2 = "最高の味を求めて",
                talk = new string[] 
                {
                    "enemy    ,        ,     ,normal, [76470a]この選択、どうすればいいんだ…",
                    "enemy    ,        ,     ,normal, [76470a]カップラーメンの具を入れるべきか、でも何か不味そうだし",
                    "charlotte, Hohoemi, a55_,normal, [000000]入れちゃえばいいじゃない。",
                    "enemy    ,        ,     ,normal, [76470a]最高の味を求める者として、この迷いに打ち勝たねばならないのだ",
                    "charlotte, Warai  , a56_,normal, [000000]最高の味を求めるなら",
                    "charlotte, Ikari  , a57_, big  , [cb0000]カップラーメン食べてるんじゃないわよ！！",
                }
            }
        },
        {
            14,
            new EventSettingBase
            {
                id = 14,
                title1 = "第14のボス",
                title2 = "自分探しのパックツアー",
                talk = new string[] 
                {
                    "enemy    ,        ,     ,normal, [76470a]自分探しの旅に出ます。",
                    "charlotte,Nigawarai,a58_,normal, [000000]旅に出る前にまず働こうよ",
                    "enemy    ,        ,     ,normal, [76470a]本当の自分に会いに行くんです",
                    "charlotte,Nigawarai,a59_,normal, [000000]達観してしまった系の迷走ですね",
                    "charlotte, Hohoemi, a60_,normal, [000000]あたしが予言します",
                    "charlotte, Warai  , a61_,normal, [000000]あなたの自分探しの旅は",
                    "charlotte, Ikari  , a62_, big  , [cb0000]ただの旅行になる！！！",
                }
            }
        },
        {
            15,
            new EventSettingBase
            {
                id = 15,
                title1 = "第15のボス",
                title2 = "健康的な生活",
                talk = new string[] 
                {
                    "enemy    ,        ,     ,normal, [76470a]健康になろうと思って、",
                    "enemy    ,        ,     ,normal, [76470a]最近いろいろサプリメントを飲みはじめたのです。",
                    "enemy    ,        ,     ,normal, [76470a]朝は5種類、昼は7種類、夜は8種類飲んでいるんですけど",
                    "enemy    ,        ,     ,normal, [76470a]そしたら、3食それだけでお腹いっぱいになってしまうんです…",
                    "charlotte, Odoroki, a63_, big , [cb0000]3食きちんと食事したほうが、よっぽど健康的じゃないの！？",
                }
            }
        },
        {
            16,
            new EventSettingBase
            {
                id = 16,
                title1 = "第16のボス",
                title2 = "見た目も大事",
                talk = new string[] 
                {
                    "enemy    ,        ,     ,normal, [76470a]馬をもっと愛したいと思って",
                    "enemy    ,        ,     ,normal, [76470a]かぶりました",
                    "charlotte, Odoroki,     ,normal, [000000]・・・・",
                    "charlotte,Nigawarai,a64_,normal, [000000]コメントにとても困る。",
                    "enemy    ,        ,     ,normal, [76470a]魔法使いになろうと思って、剣を売って杖も買った",
                    "charlotte,Nigawarai,a65_,normal, [000000]見た目から入るタイプなのね。",
                    "charlotte, Warai  , a66_,normal, [000000]でもそういうタイプはね、",
                    "charlotte, Ikari  , a67_, big  , [000000]すぐに飽きるわよ！",
                }
              
            }
        },
        {
            17,
            new EventSettingBase
            {
                id = 17,
                title1 = "第17のボス",
                title2 = "新札を検討中",
                talk = new string[] 
                {
                    "enemy    ,        ,     ,normal, [76470a]2000ゼニー札を発行しようと思っています。",
                    "charlotte, Hohoemi, a68_,normal, [000000]そういうキリが悪いお札は使われないわよ。",
                    "charlotte,Nigawarai,a69_,normal, [000000]私の知っている国でもあまり使われなかったの",
                    "enemy    ,        ,     ,normal, [76470a]じゃあ3000ゼニー札を発行しよう！！",
                    "charlotte, Ikari  , a70_, big  , [cb0000]国民全員でババ抜きさせないで！！",
                }
            }
        },
        {
            18,
            new EventSettingBase
            {
                id = 18,
                title1 = "第18のボス",
                title2 = "私の職業",
                talk = new string[] 
                {
                    "enemy    ,        ,     ,normal, [76470a]ハイパーメディアクリエーターをやってます",
                    "charlotte, Hohoemi, a71_,normal, [000000]どんな仕事をしてるんですか？",
                    "enemy    ,        ,     ,normal, [76470a]だからハイパーメディアクリエーターです",
                    "charlotte, Tere   , a72_,  big , [000000]手強い、、、",
                    "charlotte, Ikari  , a73_,  big , [cb0000]この敵は何か手強い予感がするわ！！",
                }
            }
        },
        {
            19,
            new EventSettingBase
            {
                id = 19,
                title1 = "第19のボス",
                title2 = "好きな人へのメール",
                talk = new string[] 
                {
                    "enemy    ,        ,     ,normal, [76470a]好きな人にメールを送るか悩んでます",
                    "charlotte, Warai  , a74_,normal, [000000]送っちゃいなよ～",
                    "enemy    ,        ,     ,normal, [76470a]どんなメール送ればいいんでしょうか？",
                    "enemy    ,        ,     ,normal, [76470a]ちなみにこれが昨日送ったメールです",
                    "charlotte, Hohoemi, a75_,normal, [000000]昨日は送ってるのね。どれどれ",
                    "charlotte, Warai  , a76_,normal, [1147c2]「今日は帰りが早いんだね。ずっと見てたよ」",
                    "charlotte, Hohoemi, a77_,normal, [1147c2]「今日は白のスカートなんだね。」",
                    "charlotte, Ikari  , a78_,normal, [1147c2]「そういえば郵便ポストにカギをかけたかな？」",
                    "charlotte, Odoroki, a79_, big  , [cb0000]ただのストーカーじゃない！！",
                }
            }
        },
        {
            20,
            new EventSettingBase
            {
                id = 20,
                title1 = "第20のボス",
                title2 = "気持ちとは裏腹に",
                talk = new string[] 
                {
                    "enemy    ,        ,     ,normal, [76470a]テスト勉強をやめて寝ちゃおうか迷ってます。",
                    "enemy    ,        ,     ,normal, [76470a]来年受験だし、本当はやらなきゃいけないんだけど",
                    "enemy    ,        ,     ,normal, [76470a]やらなきゃと思うほど、眠たくなってきちゃって…",
                    "charlotte, Odoroki, a80_,normal, [000000]明日早く起きて勉強しようって思っちゃダメよ",
                    "charlotte, Ikari  , a81_, big  , [000000]絶対ギリギリまで寝ちゃうから！！",
                }
            }
        },
        {
            21,
            new EventSettingBase
            {
                id = 21,
                title1 = "第21のボス",
                title2 = "絶好のチャンス",
                talk = new string[] 
                {
                    "enemy    ,        ,     , big  , [76470a]迷いが晴れた…",
                    "enemy    ,        ,     ,normal, [76470a]明日のパチスロイベントは間違いない",
                    "enemy    ,        ,     ,normal, [76470a]愚かな人間どもから、巻き上げる絶好のチャンスだ",
                    "charlotte,Nigawarai,a82_,normal, [000000]落ちついて。そう言ってずっとずっと負け続けじゃない",
                    "enemy    ,        ,     ,normal, [76470a]カジノの人間が汚すぎるから…",
                    "enemy    ,        ,     ,normal, [76470a]こっちはイベントだと言われると、迷いながらも信じるしかないのだ",
                    "enemy    ,        ,     ,normal, [76470a]人間は信じあう生き物なのだろう？？",
                    "charlotte, Odoroki, a83_, big  , [000000]早く気づいて！！",
                    "charlotte, Ikari  , a84_, big  , [cb0000]人間はモンスターほど純粋じゃないの！！",

                }
            }
        },
        {
            22,
            new EventSettingBase
            {
                id = 22,
                title1 = "第22のボス",
                title2 = "そろそろ来る！！",
                talk = new string[] 
                {
                    "enemy    ,        ,     ,normal, [76470a]このスロット台で打ち続けるか迷っている",
                    "enemy    ,        ,     ,normal, [76470a]いくらなんでもそろそろ出るはず…",
                    "charlotte,Nigawarai, a85_,normal, [000000]落ちついて下さい。",
                    "enemy    ,        ,     , big  , [76470a]もう迷わない！！",
                    "enemy    ,        ,     , big  , [76470a]生活費と家賃もメダルに変える！！",
                    "charlotte, Odoroki, a86_, big2  , [cb0000]もうちょっと迷って！！",
                }
            }
        },
        {
            23,
            new EventSettingBase
            {
                id = 23,
                title1 = "第23のボス",
                title2 = "本名？ニックネーム？",
                talk = new string[] 
                {
                    "enemy    ,        ,     ,normal, [76470a]診断メーカーに本名を入れるかニックネームを入れるか迷う…",
                    "charlotte, Hohoemi, a87_,normal, [000000]ちなみに、ニックネームはなんていうの？",
                    "enemy    ,        ,     , big  , [76470a]ドラちゃん",
                    "charlotte, Warai  , a88_, big  , [000000]何だかちょっと可愛いじゃない！！",
                }
            }
        },
        {
            24,
            new EventSettingBase
            {
                id = 24,
                title1 = "第24のボス",
                title2 = "奇跡。",
                talk = new string[] 
                {
                    "enemy    ,        ,     ,normal, [76470a]進路に迷ってます。",
                    "enemy    ,        ,     ,normal, [76470a]行きたい大学の偏差値は68、私の偏差値は38",
                    "charlotte, Odoroki, a89_,normal, [000000]迷ってる場合じゃない。",
                    "charlotte,Nigawarai,a90_,normal, [000000]猛勉強するか、あきらめなきゃ",
                    "enemy    ,        ,     ,normal, [76470a]奇跡が起きるかもしれないですし。",
                    "charlotte, Ikari  , a91_, big  , [000000]奇跡は起きるんじゃなくて、",
                    "charlotte, Ikari  , a92_, big  , [cb0000]「起こす」ものよ！！！",
                }
            }
        },
        {
            25,
            new EventSettingBase
            {
                id = 25,
                title1 = "第25のボス",
                title2 = "家族からの反対",
                talk = new string[] 
                {
                    "enemy    ,        ,     ,normal, [76470a]ヒップホップで食っていこうか迷っています",
                    "enemy    ,        ,     ,normal, [76470a]家族は仕事はやめないで欲しいと言ってきます",
                    "charlotte,Nigawarai, a93_,normal, [000000]あたしからも、仕事はやめないで欲しいという思いを伝えます",
                    "enemy    ,        ,     ,normal, [76470a]迷ってる場合じゃないね",
                    "enemy    ,        ,     , big  , [76470a]仕事はもう辞める！！",
                    "charlotte, Odoroki, a94_, big2 , [cb0000]なんでそうなるの！！",
                }
            }
        },
        {
            26,
            new EventSettingBase
            {
                id = 26,
                title1 = "第26のボス",
                title2 = "方向性",
                talk = new string[] 
                {
                    "enemy    ,        ,     ,normal, [76470a]セクシーかキュートか迷よっちゃうわ",
                    "charlotte, Ikari  , a95_, big2 , [cb0000]どっちでもないわ！！",
                }
            }
        },
        {
            27,
            new EventSettingBase
            {
                id = 27,
                title1 = "第27のボス",
                title2 = "うっかり",
                talk = new string[] 
                {
                    "enemy    ,        ,     ,normal, [76470a]看護師になったものの",
                    "enemy    ,        ,     ,normal, [76470a]血が苦手だったの忘れていました…",
                    "charlotte, Odoroki, a96_,normal, [000000]じゃあなぜ看護師になったの？",
                    "enemy    ,        ,     , big  , [76470a]だって、合コンでモテると思って…",
                    "charlotte, Odoroki,     ,normal, [000000]・・・・。",
                }
            }
        },
        {
            28,
            new EventSettingBase
            {
                id = 28,
                title1 = "第28のボス",
                title2 = "最近焦らない",
                talk = new string[] 
                {
                    "enemy    ,        ,     ,normal , [76470a]働かなきゃ、せめて何か資格取らなきゃって焦ってたんですが",
                    "enemy    ,        ,     ,normal , [76470a]最近ちっとも焦らなくなってきました",
                    "charlotte, Odoroki, a97_, big  , [000000]もっと焦って！",
                    "charlotte,Nigawarai, a98_, big  , [000000]もっと迷って！！！",
                    "charlotte,Nigawarai, a99_,normal, [000000]この国のみんなみたいにもっと迷わなきゃ！",
                    "enemy    ,        ,     ,normal , [76470a]働いたら",
                    "enemy    ,        ,     ,normal , [76470a]負けだと思う！！",
                    "charlotte, Ikari  , a100_, big  , [cb0000]勝ち負けの問題じゃない！！！",
                }
            }
        },
        {
            29,
            new EventSettingBase
            {
                id = 29,
                title1 = "第29のボス",
                title2 = "大地の声が聞こえる",
                talk = new string[] 
                {
                    "enemy    ,        ,     ,normal , [76470a]大地がないている。私達に泣いているわ",
                    "charlotte,Nigawarai,a101_,normal, [000000]何を言っているの？",
                    "enemy    ,        ,     ,normal , [76470a]大地を踏みつける人間に大地が怒っているの",
                    "enemy    ,        ,     ,normal , [76470a]だからあたしは、大地に謝って回っているわ",
                    "charlotte, Ikari  , a102_,normal, [000000]あなたが歩いた時に大地を踏むのは良いの？",
                    "enemy    ,        ,     ,normal , [76470a]あたしが踏むと大地は「もっと踏んで女王さま」と喜ぶの",
                    "charlotte, Odoroki, a103_, big2 , [cb0000]ただの変態じゃない！！",
                }
            }
        },
        {
            30,
            new EventSettingBase
            {
                id = 30,
                title1 = "第30のボス",
                title2 = "キャラが不安定",
                talk = new string[] 
                {
                    "enemy    ,        ,      ,normal, [76470a]女子アナなのにCDデビューしました",
                    "charlotte, Odoroki, a104_,normal, [000000]魔女みたいな格好してるのに女子アナなんですか？",
                    "enemy    ,        ,      ,normal, [76470a]今は魔女キャラで売り出してるの、",
                    "enemy    ,        ,      ,normal, [76470a]以前は天然キャラだったけど",
                    "charlotte, Ikari  , a105_, big  , [cb0000]キャラがブレまくってるじゃない！！",
                }
            }
        },
        {
            31,
            new EventSettingBase
            {
                id = 31,
                title1 = "第31のボス",
                title2 = "迷いの全て",
                talk = new string[] 
                {
                    "charlotte, Hohoemi, a109_,normal, [000000]ようやく辿り着いた",
                    "charlotte, Warai  , a110_,normal, [000000]ゲームの始まりはむしろここからね",
                    "charlotte, Ikari  , a111_,normal, [000000]聞いて、このボスのHPは無量大数なの",
                    "charlotte, Odoroki, a112_,normal, [cb0000]1億が9桁の数字なのに対して、無量大数は69桁のとんでもない数字",
                    "charlotte, Ikari  , a113_,normal, [000000]なんとか撃破してこの国の迷いを晴らしましょう！",
                    "enemy    ,        ,      ,normal, [76470a]・・・",
                    "charlotte, Hohoemi, a114_,normal, [000000]あなたは何に迷っているの？？",
                    "enemy    ,        ,      ,normal, [76470a]・・・",
                    "charlotte, Ikari  , a115_, big  , [cb0000]いいわ、あなたを倒して全ての迷いの秘密を暴く！！",
                }
            }
        },

    };
    // オープニング
    public static EventSettingBase opening = new EventSettingBase
    {
        talk = new string[]
        {
            "charlotte, Warai  , a22_,normal, [000000]こんにちは、助けに来てくれたんですね",
            "charlotte, Komari , a23_,normal, [000000]ウサギさんを追いかけてきたら、『迷いの国』に来てしましました。",
            "charlotte, Komari , a24_,normal, [cb0000]迷いの国は全ての人が、迷走している恐ろしい国です",
            "charlotte,Hannnaki, a25_,normal, [000000]国は2000ゼニー札を発行しまくり、国が乱れています。",
            "charlotte, Komari , a26_, big  , [000000]この国のラスボスのHPは「無量大数」です。",
            "charlotte, Odoroki, a27_,normal, [000000]1億が9桁の数字なのに対して、無量大数は69桁のとんでもない数字です！",
            "charlotte, Ikari  , a28_, big  , [cb0000]何とかこの国の迷い全てを晴らしましょう！！",
        }
    };

    // 中ボス撃破後のエンディング
    public static EventSettingBase ending1 = new EventSettingBase
    {
        talk = new string[]
        {
            "charlotte, Ikari  , a106_,normal, [000000]この子は本当のボスなんかじゃない",
            "charlotte, Ikari  , a107_,normal, [000000]この国には、とんでもない迷いを持つラスボスがいる…",
            "charlotte, Ikari  , a108_, big  , [cb0000]ここからがはじまりの合図！！",
        }
    };

    // ラスボス撃破後のエンディング
    public static EventSettingBase ending2 = new EventSettingBase
    {
        talk = new string[]
        {
            "charlotte, Warai  , a116_, big  , [000000]たおした…",
            "charlotte,Hannnaki, a117_,normal, [000000]長かった、でもこの国の迷いがようやく晴れた…",
            "charlotte, Komari , a118_,normal, [000000]さあ、あなたは一体何に悩み、この国を混乱させたの？",
            "enemy    ,        ,      ,normal, [76470a]バナナは…",
            "charlotte, Komari , a119_, big  , [000000]ん？",
            "enemy    ,        ,      , big  , [76470a]バナナはおやつに入りますか？",
            "charlotte, Ikari  , a120_, big2  , [cb0000]入ります！！",
        }
    };


    /// <summary>
    /// EventSettingBase is nested, so code outside this class names it
    /// EventSetting.EventSettingBase. It has only public fields and no constructor, which is why
    /// every entry is built with an object initializer. Any field that an initializer leaves out
    /// keeps its default value, so opening, ending1 and ending2 carry id 0 and a null title1 and
    /// title2. Id 0 never clashes with the dictionary, whose keys start at 1. Code that shows
    /// titles must check for null before it uses those three entries.
    /// </summary>
    public class EventSettingBase
    {
        /// <summary>
        /// In all thirty-one numbered entries this equals the dictionary key of its entry; for
        /// example, key 17 holds id = 17. It stays 0 in opening, ending1 and ending2 because their
        /// initializers never set it.
        /// </summary>
        public int id;
        /// <summary>
        /// This is set only on numbered entries and is null in the other three. In every numbered
        /// entry the string embeds the same number as its key (for example "第17のボス" under key 17),
        /// so renumbering an entry means updating this text by hand as well as the key and id.
        /// </summary>
        public string title1;
        /// <summary>
        /// This is a per-entry heading that, unlike title1, follows no shared pattern from entry to
        /// entry. Like title1, it is set only on numbered entries and is null in opening, ending1
        /// and ending2.
        /// </summary>
        public string title2;
        /// <summary>
        /// Each array holds between 2 strings (entry 26) and 9 strings (entries 19, 21 and 31), so
        /// no array is empty. The padding inside fields varies, as with "enemy   " in entry 5,
        /// "normal " in entries 28 and 29, and "big2  ", so fields must be trimmed rather than cut
        /// at fixed columns. The third field is empty on every enemy line and on one charlotte line
        /// each in entries 5, 16 and 27. Elsewhere it holds a token used only once, numbered in
        /// sequence from a22_ to a120_ across opening, entries 1–30, ending1, entry 31 and ending2.
        /// </summary>
        public string[] talk;
    }

}
