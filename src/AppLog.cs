/*
 * Keeps a static, switchable Unity logger that wraps messages in rich-text colour and size tags
 * and sends them to the Unity console. It also files each message under the speaker's name and
 * module, and raises an event with it. Registered must run first: it turns output on and fills the
 * lookup tables. Every Log overload then looks up this device's registration by its unique
 * identifier to pick the speaker name and module colour, and passes the formatted text to one of
 * two OutputConsole variants.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One device's registration: a machine code that is matched against
/// SystemInfo.deviceUniqueIdentifier, plus the speaker name recorded for that device.
/// </summary>
[System.Serializable]
public class LogRegisteredItem
{
    public string outputPersonName;                // 输出者名字
    public string machineCode;		         // 机器码
    /// <summary>
    /// Pairs with colorGrouping by index, so colorGrouping needs at least as many entries as this
    /// list, or Registered throws.
    /// </summary>
    public List<string> moduleGrouping;		 // 模块分组
    public List<Color> colorGrouping;		 // 颜色分组
}

public class AppLog
{
  
    /// <summary>
    /// These delegates are bound to UnityEngine.Debug methods through method-group conversion, so
    /// all console output goes through these fields.
    /// </summary>
    private static LogFunc LogError = Debug.LogError;
    private static LogFunc LogDebug = Debug.Log;
    private static LogFunc_Context LogDebug_Context = Debug.Log;
    private static LogFunc LogWarning = Debug.LogWarning;
    /// <summary>
    /// Receives the fully tagged string after each enabled Log call; Error and Warning do not raise
    /// it.
    /// </summary>
    public static System.Action<string> Event_AppLogOutput;

    public delegate void LogFunc(object message);
    public delegate void LogFunc_Context ( object message ,UnityEngine.Object context );


    /// <summary>
    /// Keyed by machine code; Log checks it for onlyId to decide whether this device is registered.
    /// </summary>
    private static Dictionary<string, LogRegisteredItem> registeredItemList = new Dictionary<string, LogRegisteredItem>();
    private static Dictionary<string, List<string>> nameDict = new Dictionary<string, List<string>>();		// 不同人所输出的log数据 , 
    /// <summary>
    /// Module names are shared by all registrations, so two items with the same module name make
    /// Registered throw on Add.
    /// </summary>
    private static Dictionary<string, List<string>> modelDict = new Dictionary<string, List<string>> ();		// 不同名字下，所输出出来的模块分类
	/// <summary>
	/// Maps machine code to module name to colour; the module-aware Log overloads read this for the
	/// current device.
	/// </summary>
	private static Dictionary<string, Dictionary<string, Color>> model_ColorDict = new Dictionary<string, Dictionary<string, Color>>();	// 不同人物下，每个模块所对应的颜色

    /// <summary>
    /// Stays false until Registered enables it, so every Log call is a no-op until then.
    /// </summary>
    private static bool isEnable  = false;
    private static int mFontSize = 14;
    private const string DEFAULT = "default";

    private static string logColor = "white";
    static string onlyId = SystemInfo .deviceUniqueIdentifier;

    public static void Registered ( List<LogRegisteredItem> itemList , bool _isEnable = false )
    {
        isEnable = _isEnable;
        // Dictionary.Add throws on a duplicate key, so a second call to Registered throws here.
        nameDict.Add(DEFAULT, new List<string>());
        for (int a = 0; a < itemList.Count; a++)
        {
            LogRegisteredItem tmp_item = itemList[a];

            // Duplicate machine codes or speaker names across items also throw on Add.
            registeredItemList.Add(tmp_item.machineCode , tmp_item);
            nameDict .Add (tmp_item.outputPersonName , new List<string> ());       // 分配其所输出的打印数据内容
			model_ColorDict.Add (tmp_item .machineCode , new Dictionary<string, Color>());
            for ( int i = 0 ; i < tmp_item .moduleGrouping .Count ;i++)
            {
                modelDict.Add(tmp_item.moduleGrouping[i], new List<string>());
				model_ColorDict[tmp_item.machineCode].Add (tmp_item.moduleGrouping [i] , tmp_item .colorGrouping [i]);
            }
		}      
    }

    // ----------- 错误提示
    public static void Error(object message)
    {
        // Goes straight to the console, ignoring isEnable, and nothing is recorded.
        LogError(message);
    }

    // ----------- 警告提示
    public static void Warning(object message)
    {
        LogWarning(message);
    }

    // ----------- 一般打印
    public static void Log(object message, UnityEngine.Object context = null)
    {
        // An unregistered device logs under DEFAULT in plain white.
        if (registeredItemList.ContainsKey(onlyId))
        {
            OutputConsole(message, registeredItemList[onlyId].outputPersonName, "", logColor ,mFontSize ,context);
        }
        else
        {
            OutputConsole(message, DEFAULT, "", logColor , mFontSize ,context );
        }
    }

    // ----------- 一般打印
    public static void Log(object message, string modelName, UnityEngine.Object context = null)
    {
        if (registeredItemList.ContainsKey(onlyId))
        {
            // Throws KeyNotFoundException if modelName is not one of this device's modules.
            OutputConsole(message, registeredItemList[onlyId].outputPersonName, modelName, model_ColorDict[onlyId][modelName], mFontSize,context);
        }
        else
        {
            OutputConsole(message, DEFAULT, modelName, logColor, mFontSize, context);
        }
    }

    // ----------- 一般打印
    public static void Log(object message, string modelName, int fontSize , UnityEngine.Object context = null)
    {
        if (registeredItemList.ContainsKey(onlyId))
        {
            OutputConsole(message, registeredItemList[onlyId].outputPersonName, modelName, model_ColorDict[onlyId][modelName], fontSize ,context);
        }
        else
        {
            OutputConsole(message, DEFAULT, modelName, logColor, fontSize, context);
        }
	}

	/// <summary>
	/// The caller supplies the colour and size; the string is put into the tag as given, e.g. "red"
	/// or "#ff0000".
	/// </summary>
	public static void Log (object message , int font , string color , UnityEngine.Object context = null)
	{
		if (registeredItemList.ContainsKey (onlyId)) {
			OutputConsole (message, registeredItemList [onlyId].outputPersonName, "", color, font , context);
		} else {
			OutputConsole (message, DEFAULT, "", color, font , context);
		}
	}


	// 在控制台输出打印数据内容， string的颜色
    private static void OutputConsole ( object message , string outputPersonName , string moduleGrouping , string color , int fontSize , UnityEngine.Object context = null)
    {
        if ( isEnable )
        {
            // With the defaults, "hi" becomes "<color=white><size=14>hi</size></color>".
            string content = "<color=" + color + "><size="+fontSize+">" + message + "</size></color>";

            if (context == null)
            {
                LogDebug(content);
            }
            else {
                LogDebug_Context(content, context);
            } 

            // Log never passes an empty name, so this branch only serves callers that pass one
            // explicitly.
            if ( string .IsNullOrEmpty (outputPersonName))            // 没有带输出人名，则区分默认的位置
            {
                nameDict[DEFAULT].Add(content);
            }
            else            // 有带输出人名，就要看是否有预设 参数
            {
                if ( nameDict .ContainsKey (outputPersonName))     // 包含有 输出者预设
                {
                    nameDict[outputPersonName].Add(content);
                }
                else    		// 输出者预设中没找到, 只能提示开发者进行添加
                {
                    LogError("Log打印传入的参数错误-->>> 新定义输出者名 或者 不传入输出者名");
                }
            }
            
            if ( ! string .IsNullOrEmpty ( moduleGrouping) )        // 有输入内容， 就判断是否有先提前预设的参数组
            {
                if(modelDict.ContainsKey (moduleGrouping))          // 有提前预设的参数组
                {
                    modelDict[moduleGrouping].Add(content);
                }
                else 
                {
                    LogError("所有人都没有定义过这个模块名字---->>>>>> 新定义出这个模块名  或者 不传入模块名");
                }
            }

            if (Event_AppLogOutput != null)
            {
                Event_AppLogOutput(content);
            }

		}
	}

	/// <summary>
	/// Reached only after a successful model_ColorDict lookup, so the module is known.
	/// </summary>
	private static void OutputConsole ( object message , string outputPersonName , string moduleGrouping , Color color , int fontSize, UnityEngine.Object context = null)
    {
        if (isEnable)
        {
            string content = "<color=" + FormatColor32(color) + "><size=" + fontSize + ">" + message + "</size></color>";

            if (context == null)
            {
                LogDebug(content);
            }
            else
            {
                LogDebug_Context(content, context);
            }

            if (string.IsNullOrEmpty(outputPersonName))            // 没有带输出人名，则区分默认的位置
            {
                nameDict[DEFAULT].Add(content);
            }
            else            // 有带输出人名，就要看是否有预设 参数
            {
                if (nameDict.ContainsKey(outputPersonName))     // 包含有 输出者预设
                {
                    nameDict[outputPersonName].Add(content);
                }
                else    		// 输出者预设中没找到, 只能提示开发者进行添加
                {
                    LogError("Log打印传入的参数错误-->>> 要么不传 要么使用常量传入");
                }
			}

			if (!string.IsNullOrEmpty(moduleGrouping))        // 有输入内容， 就判断是否有先提前预设的参数组
            {
                // No ContainsKey check is needed: Registered adds each module to modelDict and
                // model_ColorDict together, and the colour lookup that led here already succeeded.
                modelDict[moduleGrouping].Add(content);
            }
            if (Event_AppLogOutput != null)
            {
                Event_AppLogOutput(content);
            }

        }
    }


    /// <summary>
    /// Color converts implicitly to Color32 with 0–255 channels; alpha is dropped.
    /// </summary>
    static string FormatColor32 ( Color32 color )
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder ();
        sb.Append("#");
        // "x2" gives two lowercase hex digits, so Color.red becomes "#ff0000".
        sb.Append(color.r.ToString("x2"));
        sb.Append(color.g.ToString("x2"));
		sb.Append(color.b.ToString("x2"));
		return sb.ToString ();
	}
}
