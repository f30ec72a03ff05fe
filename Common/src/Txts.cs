using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;

namespace Common
{
    /// <summary>
    /// The UI texts, one nested class per area. A class whose own title shares its name (Help.Help
    /// and the like) takes that title from Titles, since C# forbids a member named as its class.
    /// </summary>
    public static class Txts
    {
        /// <summary>true: reads Config\Txts.txt over the defaults; false: writes the current texts there.</summary>
        public static void TxtsFile(bool startup)
        {
            string file = Application.StartupPath + "\\Config\\Txts.txt";
            BindingFlags bf = BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy;
            if (startup)
            {
                if (!File.Exists(file)) return;
                foreach (string line in File.ReadAllLines(file, Encoding.UTF8))
                {
                    int dot = line.IndexOf('.'), eq = line.IndexOf('=');
                    if (dot < 0 || eq < dot) continue;
                    Type type = typeof(Txts).GetNestedType(line.Substring(0, dot));
                    FieldInfo fi = type == null ? null : type.GetField(line.Substring(dot + 1, eq - dot - 1), bf);
                    if (fi != null && fi.FieldType == typeof(string))
                        fi.SetValue(null, line.Substring(eq + 1).Replace("\\n", "\n"));
                }
            }
            else
            {
                // A title is written once, under the class named as it (Help.Help), not under Titles
                // or the other classes that inherit it.
                List<string> lines = new List<string>();
                foreach (Type type in typeof(Txts).GetNestedTypes())
                    if (type != typeof(Titles))
                        foreach (FieldInfo fi in type.GetFields(bf))
                            if (fi.DeclaringType == type || fi.Name == type.Name)
                                lines.Add(type.Name + "." + fi.Name + "=" + ((string)fi.GetValue(null)).Replace("\n", "\\n"));
                Directory.CreateDirectory(Application.StartupPath + "\\Config\\");
                File.WriteAllLines(file, lines.ToArray(), Encoding.UTF8);
            }
        }

        public class Titles
        {
            public static string Backup = "备份";
            public static string Calculate = "计算";
            public static string Compounds = "组分表";
            public static string ExpInfo = "实验信息";
            public static string GraphOpt = "图形选项";
            public static string Help = "帮助";
            public static string ItgResult = "积分结果";
            public static string ReportEdit = "报告编辑";
        }

        public static class About
        {
            public static string AboutNewOn = "关于在线色谱工作站";
            public static string AboutDescriptOn = "色谱数据在线采集与处理系统";
            public static string AboutNewOff = "关于离线色谱工作站";
            public static string AboutDescriptOff = "色谱数据离线分析与处理系统";
        }

        public class Backup : Titles
        {
            public static string AutoBackup = "自动备份";
            public static string CheckBackup = "检查备份";
            public static string ClearInfo = "清除信息";
            public static string DateFrom = "起始日期";
            public static string DateTo = "终止日期";
            public static string Delete = "删除";
            public static string DownFolder = "下载目录";
            public static string Download = "下载";
            public static string File = "文件";
            public static string FileBackuped = "文件已备份";
            public static string FileIsnotMy = "不是本软件生成的文件";
            public static string FileLoadFailed = "文件调入失败";
            public static string FileModified = "文件已被修改";
            public static string FileNoExists = "文件不存在";
            public static string Filter = "过滤";
            public static string Folder = "目录";
            public static string FolderInvalid = "目录含有非法字符";
            public static string FolderNoExists = "目录不存在";
            public static string FolderNull = "目录不能为空";
            public static string FolderRooted = "目录须为相对路径";
            public static string GetFile = "取回文件";
            public static string IncludeSub = "包含子目录";
            public static string Info = "信息";
            public static string Invert = "反选";
            public static string IsFolder = "目录";
            public static string IsTesting = "正在测试";
            public static string Key = "密码";
            public static string Modify = "修改";
            public static string ModifyKey = "修改密码";
            public static string NewKey = "新密码";
            public static string NewKey2 = "确认新密码";
            public static string OldKey = "旧密码";
            public static string Query = "查询";
            public static string Querying = "正在查询...";
            public static string SelectAll = "全选";
            public static string SetDownFolder = "请设置下载目录";
            public static string Stop = "停止";
            public static string Target = "目标地址";
            public static string Verify1 = "备份校验";
            public static string Verify2 = "校验";
            public static string ViewOriginal = "查看原始数据";
        }

        public class Calculate : Titles
        {
            public static string Compound = "组分";
        }

        public static class Common
        {
            public static string Cancel = "取消";
            public static string Chromatograph = "色谱图";
            public static string Column = "列";
            public static string ColumnSet = "列设置";
            public static string Default = "默认";
            public static string DefaultClms = "默认列";
            public static string Down = "下移";
            public static string File = "文件";
            public static string InsConfig = "仪器配置";
            public static string Format = "格式";
            public static string Load = "调入";
            public static string Method = "方法";
            public static string New = "新建";
            public static string NoAdoptPage = "以下页面的修改尚未应用:";
            public static string Ok = "确定";
            public static string Open = "打开";
            public static string Process = "处理";
            public static string Save = "保存";
            public static string Saveas = "另存为";
            public static string SysBusy = "系统忙，请稍候再试";
            public static string Up = "上移";
            public static string Visible = "显示";
            public static string Width = "宽度";
        }

        public class Compounds : Titles
        {
            public static string CmpdName = "组分名";
        }

        public class ExpInfo : Titles
        {
            public static string Analyst = "分析者";
            public static string ChooseSaveFolder = "选择保存目录";
            public static string DeductBkgnd = "扣除背景";
            public static string Department = "分析室";
            public static string Export = "导出";
            public static string InfoTime = "日期";
            public static string InjTime = "进样时间";
            public static string LocalTime = "本机时间";
            public static string Project = "课题名称";
            public static string SavePath = "保存路径";
            public static string Summary = "备注";
            public static string Test = "测试";
        }

        public class GraphOpt : Titles
        {
            public static string Offset = "偏移";
            public static string OffsetX = "X偏移";
            public static string OffsetY = "Y偏移";
        }

        public class Help : Titles
        {
            public static string About = "关于";
            public static string Application = "应用程序";
            public static string Certificate = "证书";
            public static string CreateIQ = "创建IQ证书";
            public static string Date = "日期";
            public static string DevExample = "设备示例";
            public static string Failed = "失败";
            public static string File = "文件";
            public static string IQ = "安装确认(IQ)";
            public static string IqChecking = "正在进行安装确认...";
            public static string LoadChkFail = "调入IQ证书失败";
            public static string Lost = "丢失";
            public static string NoIqFile = "没有IQ证书文件";
            public static string Path = "路径";
            public static string Qualification = "安装确认";
            public static string Result = "结果";
            public static string Size = "大小";
            public static string Success = "成功";
            public static string System = "操作系统";
            public static string User = "用户";
            public static string Version = "版本";
        }

        public class ItgResult : Titles
        {
            public static string Amount = "含量";
            public static string Area = "面积";
            public static string Capacity = "容量因子";
            public static string Custom = "自定义";
            public static string Drift = "漂移";
            public static string EffColL = "每米理论塔板数";
            public static string Effciency = "理论塔板数";
            public static string HalfW = "半峰宽";
            public static string HETP = "理论塔板高度";
            public static string Height = "峰高";
            public static string Noise = "噪声";
            public static string PeakEnd = "峰终点";
            public static string PeakStart = "峰起点";
            public static string PeakStyle = "峰类型";
            public static string Resolution = "分离度";
            public static string RetainTime = "保留时间";
            public static string S_N = "信噪比";
            public static string TailF = "拖尾因子";
            public static string Total = "总计";
            public static string Width = "峰宽";
        }

        public static class OffMain
        {
            public static string ApplyAll = "应用到全部";
            public static string ApplyAllChm = "将方法应用到全部色谱图";
            public static string ArchSignUser = "存档/签名/用户";
            public static string Archive = "存档";
            public static string AssistUp = "只有管理员和助理可以更改用户";
            public static string Average = "平均值";
            public static string ChangeUser = "更改用户";
            public static string Charger = "负责人";
            public static string ChooseArchNode = "请选择一个存档";
            public static string ClearParas = "清除参数";
            public static string CloseAll = "全部关闭";
            public static string CloseAllChm = "关闭全部色谱图";
            public static string CmpdRlt = "组分结果";
            public static string Cmpd_Result = "组分-结果";
            public static string ComClmSet = "公共列设置";
            public static string CombResult = "综合结果";
            public static string CurChrom = "当前色谱图";
            public static string CurrentUser = "当前用户";
            public static string DATPara = "DAT参数";
            public static string Date = "日期";
            public static string EnvLoad = "调入环境";
            public static string EnvNew = "新建环境";
            public static string EnvSave = "保存环境";
            public static string EnvSaveas = "环境另存为";
            public static string Environ = "环境";
            public static string Evaluate = "系统适用性";
            public static string Export = "导出";
            public static string FileName = "文件名";
            public static string Format = "格式";
            public static string Import = "导入";
            public static string InjVol = "进样量";
            public static string Item = "项目";
            public static string LowerLimit = "下限";
            public static string Modifyer = "修改者";
            public static string NewV = "新值";
            public static string NoWriteRight = "没有写权限";
            public static string Note = "备注";
            public static string OldV = "原值";
            public static string Overlap = "叠加";
            public static string ParaResult = "参数结果";
            public static string ProcFreq = "处理频率";
            public static string Reason = "原因";
            public static string Result_Cmpd = "结果-组分";
            public static string RltClmSet = "结果列设置";
            public static string RSD = "相对标准偏差";
            public static string SampleFinish = "采样完成";
            public static string SampleUser = "采样用户";
            public static string SaveAll = "全部保存";
            public static string SaveAllChm = "保存全部色谱图";
            public static string SD = "标准偏差";
            public static string Sign = "签名";
            public static string Spectrum = "光谱图";
            public static string Summary = "汇总";
            public static string TXT = "TXT";
            public static string UpdateCmpds = "更新组分";
            public static string UpperLimit = "上限";
        }

        public static class OnMain
        {
            public static string Abort = "中止";
            public static string AbortSample = "中止采样";
            public static string BkGndChrom = "背景谱图";
            public static string Create = "创建";
            public static string CtrlLocking = "控件正被占用";
            public static string CtrlSameName = "控件重名";
            public static string DateTime = "日期时间";
            public static string Delete = "删除";
            public static string Exists = "已存在";
            public static string ExitInstruFirst = "请先关闭仪器窗口";
            public static string ExitScan = "退出扫描";
            public static string ExitUserFirst = "请先关闭日志和仪器窗口";
            public static string From = "从";
            public static string FromTo = "时间段";
            public static string Hard = "硬件";
            public static string HasInvalidChar = "含有非法字符";
            public static string HistoryReport = "历史报告";
            public static string HistorySample = "历史样品";
            public static string Horizontal = "水平平铺";
            public static string Instru = "仪器";
            public static string InvalidPath = "路径含有非法字符";
            public static string Log = "日志";
            public static string Login = "登录";
            public static string LogStyle = "类型";
            public static string Modify = "修改";
            public static string NaturalNum = "须为正整数";
            public static string NoDetector = "没有检测器";
            public static string NoRight = "没有此功能的权限";
            public static string NoUser = "用户不存在";
            public static string Note = "备注";
            public static string NullName = "(空)";
            public static string Operate = "操作";
            public static string PleaseSet = "请设置";
            public static string Query = "查询";
            public static string rkAdmin = "管理员";
            public static string rkAssist = "助理";
            public static string rkGuest = "访客";
            public static string rkUser = "用户";
            public static string Sample = "采样";
            public static string SampleData = "样品数据";
            public static string Scanning = "正在扫描";
            public static string SetZero = "调零";
            public static string Start = "开始";
            public static string StartSample = "开始采样";
            public static string Stop = "停止";
            public static string StopFirst = "请先停止采样";
            public static string StopSample = "停止采样";
            public static string To = "到";
            public static string User = "用户";
            public static string UserManager = "用户管理";
            public static string UsrKey = "密码";
            public static string UsrLevel = "级别";
            public static string UsrName = "用户名";
            public static string UsrRank = "权限";
            public static string UsrSign = "签名";
            public static string Vertical = "垂直平铺";
            public static string ViewBase = "查看基线";
            public static string WaitQuery = "请等待查询结束";
            public static string WaveScan = "波长扫描";
            public static string Window = "窗口";
            public static string WrongKey = "密码错误";
        }

        public class ReportEdit : Titles
        {
            public static string DisLg1st = "初始范围";
            public static string DislgCur = "(当前范围)";
            public static string Image = "图像";
            public static string ImageHeight = "图高";
            public static string ImageWidth = "图宽";
            public static string Item = "项目";
            public static string RptTitle = "报告标题";
            public static string Value = "值";
        }

        public static class ViewPrint
        {
            public static string ChromAll = "全部色谱图";
            public static string ChromCur = "当前色谱图";
            public static string MatchHeight = "适合高度";
            public static string MatchWidth = "适合宽度";
            public static string Preview = "预览";
            public static string Print = "打印";
            public static string Printer = "打印机";
            public static string Report = "报告";
            public static string SpecComb = "光谱图组合";
            public static string SpecGraph = "光谱图";
            public static string SpecSingle = "单个光谱图";
            public static string UpgradeLock = "请升级加密锁以使用此功能";
        }

        /// <summary>The method editors' texts (Common.MethodUC); a list of choices is one comma list.</summary>
        public static class Editors
        {
            public static string Adopt = "应用";
            public static string AmtScaleF = "折算系数";
            public static string AmtStyle = "含量方式";
            public static string AmtStyles = "原值,ln原值,lg原值";
            public static string Audit = "打印审计追踪";
            public static string AutoWidthT = "自动峰宽时间";
            public static string CalcuV = "计算值";
            public static string ChromColor = "谱图颜色";
            public static string ColumnL = "柱长[mm]";
            public static string Corr = "相关系数";
            public static string CurveFit = "曲线";
            public static string CurveFits = "线性,二次,自定义";
            public static string CusFactors = "自定义系数";
            public static string Depart = "偏差[%]";
            public static string EfficiencyStyle = "塔板数算法";
            public static string EfficiencyStyles = "半峰宽(EP),切线峰宽,半峰宽(USP)";
            public static string Formula = "公式";
            public static string Global = "积分参数";
            public static string Header = "列名";
            public static string HideInternal = "隐藏内标";
            public static string Hold = "水平基线";
            public static string Istd = "内标";
            public static string IstdAmount = "内标含量";
            public static string Lock = "锁定";
            public static string LockTime = "锁定时间[min]";
            public static string Manual = "手动积分";
            public static string ManualStyles = "添加峰,添加负峰,分割峰,删除峰,前水平基线,后水平基线,命名,分组";
            public static string MinArea = "最小峰面积";
            public static string MinHeight = "最小峰高";
            public static string MinWidth = "最小峰宽";
            public static string Name = "名称";
            public static string Names = "峰名和参数(双击加入公式)";
            public static string Negtive = "负峰阈值";
            public static string NotNumber = "不是数字";
            public static string Origin = "过原点";
            public static string Records = "次数";
            public static string ResolutionStyle = "分离度算法";
            public static string ResolutionStyles = "半峰宽,峰宽";
            public static string RespStyle = "响应";
            public static string RespStyles = "面积,峰高,√面积,ln面积,lg面积";
            public static string ResultStyle = "结果方式";
            public static string ResultStyles = "全部峰,已识别峰,仅目标组分";
            public static string SampleAmount = "样品量";
            public static string ScaleUnit = "含量单位";
            public static string Style = "类型";
            public static string TimeA = "起始时间[min]";
            public static string TimeB = "终止时间[min]";
            public static string TimeProg = "时间程序";
            public static string TimeWidth = "时间窗";
            public static string UncalFactor = "未校正因子";
            public static string UncalStyle = "未校正响应";
            public static string UnretainT = "死时间[min]";
            public static string Unit = "单位";
            public static string UseAmtScale = "含量折算";
            public static string Used = "使用";
            public static string Width0 = "峰宽高度[%]";
            public static string Width1 = "切线高度[%]";
            public static string WidthStyle = "峰宽方式";
            public static string WidthStyles = "一般峰宽,切线峰宽";
        }
    }
}
