/*
 * Stores typed option values in two XML documents: a per-login, per-configuration document and a
 * shared Common document. A current path, split on slashes or backslashes, selects or creates
 * Folder elements; reads and writes then work on the direct children of that folder. A read finds
 * a child by its name attribute and converts its CDATA text according to its type attribute. A
 * write turns the value into text (base64 for byte arrays and binary-serialized objects) and
 * updates or appends an Option element. Save writes each document through a temporary file, can
 * first move the previous file into NSConfigBackup under a per-process GUID suffix, and then
 * prunes old backups. Static helpers capture and restore the docking layout of DockContent
 * windows.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Xml;
using System.Globalization;
using WeifenLuo.WinFormsUI.Docking;
using System.Xml.Linq;
using System.Windows;
using System.Windows.Forms;
using MelraVex.WPFComponents.ScalableWindows;
using System.Linq;

namespace MelraVex.Components.Depository
{
	/// <summary>
	/// Signature raised by OnChangeOption: the option name, the value as stored (possibly wrapped
	/// in BinData, ObjectData or DockPanelData), and the CurrentPath string in effect at the time
	/// of the write.
	/// </summary>
	public delegate void CnangeOptionDelegate(string nameOption, object valueOption, string path);

	/// <summary>
	/// Every read, write, delete and listing works relative to fRoot, the current folder node.
	/// fRoot is set by Import or by the CurrentPath setter, so one of them must have run before any
	/// of these calls. CurrentPath is shared state that many methods change, and only some of them
	/// restore it.
	/// </summary>
	public class Depository
	{
		/// <summary>
		/// Режим включения/выключения автоматической записи файлов конфигурации при их изменении.
		/// </summary>
		public static bool SettingsBackupActive = true;
		/// <summary>
		/// Указывает, нуждается ли в записи резервная копия текущих настроек.
		/// </summary>
		public static bool SettingsBackupNeeded = false;

		// ReSharper disable once InconsistentNaming
		internal static readonly log4net.ILog Log = log4net.LogManager.GetLogger(LoggerName);

		/// <summary>
		/// Собственный класс логирования <see cref="Depository"/>
		/// </summary>
		public const string LoggerName = "Depository";
		/// <summary>
		/// Функция для обработки повреждённого файда конфигурации
		/// </summary>
		public static Func<bool> RestoreNSConfigFile;

		/// <summary>
		/// Set only by the two-file constructor. When true, Save writes to singleFileName and
		/// singleCommonFileName instead of names built from depositoryFolder, Login and
		/// Configuration.
		/// </summary>
		bool singleMode;
		public string depositoryFolder;
		string singleFileName = "";
		/// <summary>
		/// Stays empty when the common file did not exist at construction. Save then skips the
		/// common document in single mode.
		/// </summary>
		string singleCommonFileName = "";

		/// <summary>
		/// Login and configuration parts of the user file name. deposFileName combines them, and
		/// both setters clear fLoaded when the value changes.
		/// </summary>
		string fLogin;
		string fConfiguration;
		/// <summary>
		/// The path string last accepted by the CurrentPath setter, including any leading Common
		/// segment. fRoot is the node that this path resolved to.
		/// </summary>
		string fCurrentPath;
		XmlDocument fCommonDoc;
		XmlDocument fLoginConfDoc;
		private bool fLoaded;
		/// <summary>
		/// Current folder node, inside either fLoginConfDoc or fCommonDoc depending on whether the
		/// path began with the Common segment.
		/// </summary>
		XmlNode fRoot;
		public static Depository CurrentDepository = null;
		/// <summary>
		/// Lazily created by GetXmlWriterSettings and then shared by every XmlWriter this class
		/// opens.
		/// </summary>
		static XmlWriterSettings fXmlWriterSettings;

		/// <summary>
		/// The en-US culture is used for all number parsing and formatting. The ru-RU culture only
		/// becomes curci when VersionDepository is zero or negative.
		/// </summary>
		private readonly System.Globalization.CultureInfo cie = new System.Globalization.CultureInfo("en-US");
		private readonly System.Globalization.CultureInfo cir = new System.Globalization.CultureInfo("ru-RU");
		/// <summary>
		/// Версия файла описания.
		/// </summary>
		private int fVersionDepository = 2;
		/// <summary>
		/// Culture used by Search to parse stored DateTime text. It is null until the
		/// VersionDepository setter runs; Search then falls back to en-US.
		/// </summary>
		private CultureInfo curci;

		/// <summary>
		/// The setter also picks the date culture: 2 or any other positive value selects en-US,
		/// while 0 or less selects ru-RU. Import reads the stored value at the root path, and Save
		/// writes the current value back before each save.
		/// </summary>
		public int VersionDepository
		{
			get { return fVersionDepository; }
			set
			{
				fVersionDepository = value;
				curci = fVersionDepository > 0 ? cie : cir;
			}
		}

		/// <summary>
		/// Folder-based constructor. It makes sure Common.NSConfig exists in the folder (creating
		/// an empty Options document if not) and loads it. The user document stays empty until
		/// Login and Configuration cause Load to run.
		/// </summary>
		public Depository(String depositoryFolder)
		{
			this.depositoryFolder = depositoryFolder;
			fLoginConfDoc = new XmlDocument();
			fCommonDoc = new XmlDocument();
			// With a folder named cfg on Windows, this gives cfg\Common.NSConfig.
			String strFilePathName = depositoryFolder + Path.DirectorySeparatorChar + CommonFileName;
			if (!File.Exists(strFilePathName))
				CreateDepFile(strFilePathName);
			LoadCommonDoc(strFilePathName);
		}

		/// <summary>
		/// Deletes any existing file, creates a missing parent directory, and writes a document
		/// that holds only an empty Options root element. Every file created here starts with that
		/// shape.
		/// </summary>
		private void CreateDepFile(string FN)
		{
			if (File.Exists(FN)) File.Delete(FN);

			string fd = Path.GetDirectoryName(FN);
			if (fd != null && !Directory.Exists(fd))
				Directory.CreateDirectory(fd);

			var wr = XmlWriter.Create(FN, GetXmlWriterSettings);
			FormatNewDoc(wr);
			wr.Close();
		}


		/// <summary>
		/// On a parse failure the error is logged and shown. The file is then replaced by an empty
		/// document, which is loaded, so the previous common content is discarded.
		/// </summary>
		private void LoadCommonDoc(string FN)
		{
			try
			{
				fCommonDoc.Load(FN);
			}
			catch (Exception ex)
			{
				string strMessage = string.Format(Properties.Resources.StrLoadDefault, FN);
				Log.Error(strMessage, ex);
				NSMessageBox.Show(strMessage, Properties.Resources.StrError, MessageBoxButton.OK, MessageBoxImage.Hand);
				CreateDepFile(FN);
				fCommonDoc.Load(FN);
			}
		}

		/// <summary>
		/// Single-file constructor. The options file is created empty if it is missing and then
		/// imported; Import also sets fRoot and fLoaded. The common file is loaded only if it
		/// already exists. Otherwise fCommonDoc has no DocumentElement, so a path that starts with
		/// Common leaves fRoot null and later lookups throw.
		/// </summary>
		public Depository(string FileName, string CommonFileName)
		{
			depositoryFolder = Path.GetDirectoryName(FileName);
			singleMode = true;
			fLoginConfDoc = new XmlDocument();
			fCommonDoc = new XmlDocument();
			if (File.Exists(FileName))
			{
				singleFileName = FileName;
				Import(FileName);
			}
			else
			{
				singleFileName = FileName;
				CreateDepFile(FileName);
				Import(FileName);
			}

			// If the common file is absent, singleCommonFileName stays empty, and Save will not
			// write the common document in this mode.
			if (File.Exists(CommonFileName))
			{
				singleCommonFileName = CommonFileName;
				LoadCommonDoc(CommonFileName);
			}
		}

		/// <summary>
		/// The order matters. The Login setter resets fConfiguration to an empty string and does
		/// not load. The Configuration setter then sees a changed value and calls Load.
		/// </summary>
		public Depository()
			: this(Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath))
		{
			Login = "Default";
			Configuration = "Default";
		}

		public const string CommonName = "Common";


		/// <summary>
		/// Builds Login.Configuration.NSConfig and uses Default for an empty part. For example,
		/// Login user1 with Configuration "" gives user1.Default.NSConfig. Null fields are not
		/// replaced, so null for both gives ..NSConfig, which Save checks for.
		/// </summary>
		public string deposFileName
		{
			get
			{
				string str = "";
				if (fLogin != "")
					str = fLogin + ".";
				else
					str = "Default.";
				if (fConfiguration != "")
					str = str + fConfiguration + "." + Depository.ExtensionDepository;
				else
					str += "Default." + Depository.ExtensionDepository;
				return str;
			}
		}

		public const string ExtensionDepository = "NSConfig";
		public const string ExtensionBackupDepository = "NSBackup";
		public const string DefaultFileName = "DefaultOptions.NSConfig";


		/// <summary>
		/// Appends a Folder element through Rec, passing a Folder instance. This makes the type
		/// attribute carry the Folder type name that ListOptions and RefreshValue test for.
		/// </summary>
		XmlNode CreateFolder(string folderName, XmlNode root)
		{
			Folder fol = new Folder();
			return Rec(fol, folderName, root);
		}

		/// <summary>
		/// Runs at most once per Login or Configuration change, guarded by fLoaded (Import sets
		/// it). If the user file is missing, DefaultOptions.NSConfig from the same folder is
		/// imported when present; otherwise an empty user file is created. Later Saves still write
		/// to the user's own file name.
		/// </summary>
		void Load()
		{
			if (!fLoaded)
			{
				string FullFileName = depositoryFolder + Path.DirectorySeparatorChar + deposFileName;
				bool needDefault = false;
				if (!File.Exists(FullFileName))
				{
					needDefault = true;
					// Taking the defaults file leaves its contents in memory only. The defaults
					// file itself is not written, because Save targets deposFileName.
					if (File.Exists(depositoryFolder + Path.DirectorySeparatorChar + DefaultFileName))
						FullFileName = depositoryFolder + Path.DirectorySeparatorChar + DefaultFileName;
					else
					{
						CreateDepFile(FullFileName);
					}
				}

				Import(FullFileName);

				// OnCreateConfig fires only when the user's own file was missing, whether defaults
				// were imported or an empty file was created.
				if (needDefault && OnCreateConfig != null)
					OnCreateConfig(this, null);
			}
		}


		/// <summary>
		/// UTF-8 with no indentation. The same static instance is shared by every writer in this
		/// class.
		/// </summary>
		public static XmlWriterSettings GetXmlWriterSettings
		{
			get
			{
				if (fXmlWriterSettings == null)
				{
					fXmlWriterSettings = new XmlWriterSettings();
					fXmlWriterSettings.Encoding = System.Text.Encoding.UTF8;
					fXmlWriterSettings.NewLineOnAttributes = false;
					fXmlWriterSettings.Indent = false;// Нельзя ставить в правду, так как XML документ не должен редактироваться вручную!!!
				}
				return fXmlWriterSettings;
			}
		}

		/// <summary>
		/// Produces the minimal document that all lookups expect: an XML declaration and an empty
		/// Options root element.
		/// </summary>
		void FormatNewDoc(XmlWriter wr)
		{
			wr.WriteStartDocument();
			wr.WriteStartElement("Options");
			wr.WriteEndElement();
		}

		/// <summary>
		/// Reads the type and text of the named child of fRoot and converts the text by type name.
		/// It returns true when value holds a result. It returns false when the node is missing,
		/// when the text is empty for non-string types, and for dock layouts. A failed conversion
		/// sets value to the default and throws DepositoryReadDataError, which wraps the cause.
		/// </summary>
		bool Search(string name, object defaultValue, ref object value)
		{
			string strType = "", strValue = "";
			Search(name, fRoot, ref strType, ref strValue);
			// The && binds tighter than ||, so a node typed System.String matches even with empty
			// text. Stored text "" of type String reads back as "". An Int32 node with empty text
			// returns false, so the caller gets its default.
			if (!string.IsNullOrWhiteSpace(strType) && !string.IsNullOrWhiteSpace(strValue) || strType == typeof(string).ToString())
			{
				try
				{
					switch (strType)
					{
						case "System.Byte":
							value = Convert.ToByte(strValue);
							break;
						case "System.Int16":
							value = Convert.ToInt16(strValue);
							break;
						case "System.Int32":
							// Int32 uses TryParse, so text such as 12a silently yields
							// defaultValue. The other integer types use Convert and throw, and the
							// outer catch turns that into DepositoryReadDataError.
							int vInt32;
							if (Int32.TryParse(strValue, out vInt32))
								value = vInt32;
							else
								value = defaultValue;
							break;
						case "System.Int64":
							value = Convert.ToInt64(strValue);
							break;
						case "System.String":
							value = strValue;
							break;
						case "System.Boolean":
							value = Convert.ToBoolean(strValue);
							break;
						case "System.Char":
							value = Convert.ToChar(strValue);
							break;
						// The text is base64 and the result is the decoded byte array. This is how
						// Write stores byte[] values.
						case "MelraVex.Components.Depository.Depository+BinData":
							BinData bd = new BinData(strValue);
							value = bd.Buff;
							break;
						// Text is base64 of a BinaryFormatter stream, deserialized through
						// OptionTypesBinder. Write records wrapped arrays under the ObjectData
						// type name; the plain array names are accepted as well and decoded the
						// same way.
						case "MelraVex.Components.Depository.Depository+ObjectData":
						/*Deprecated*/
						case "System.Boolean[]":
						case "System.Int32[]":
						case "System.Byte[]":
						case "System.Int16[]":
						case "System.Int64[]":
						case "System.String[]":
						case "System.Double[]":
						case "System.Char[]":
						case "System.Single[]":
							ObjectData od = new ObjectData(strValue);
							value = od.BuffObject;
							break;
						// The stored layout is applied straight to the DockPanel passed as
						// defaultValue, if it is not null. The method then reports false, so
						// DoRead hands back defaultValue, which is the same panel.
						case "MelraVex.Components.Depository.Depository+DockPanelData":
							new DockPanelData(strValue, defaultValue);
							value = null;
							return false;
						// Parsed first with the version culture. If that throws, it is parsed
						// again with en-US, and a second failure reaches the outer catch.
						case "System.DateTime":

							DateTime vDateTime;
							try
							{
								vDateTime = DateTime.Parse(strValue, (curci ?? cie).DateTimeFormat);
							}
							catch
							{
								vDateTime = DateTime.Parse(strValue, cie.DateTimeFormat);
							}
							value = vDateTime;
							break;
						// Commas are turned into dots and the text is parsed with en-US, so stored
						// text 1,5 and 1.5 both read as 1.5.
						case "System.Double":
							strValue = strValue.Replace(",", ".");
							value = Double.Parse(strValue, cie.NumberFormat);
							break;
						case "System.Decimal":
							strValue = strValue.Replace(",", ".");
							value = Decimal.Parse(strValue, cie.NumberFormat);
							break;
						case "System.Single":
							if (strValue.IndexOf(",") != -1)
								strValue = strValue.Replace(",", ".");
							value = Single.Parse(strValue, cie.NumberFormat);
							break;
						case "System.Guid":
							if (strValue.IndexOf(",") != -1)
								strValue = strValue.Replace(",", ".");
							value = Guid.Parse(strValue);
							break;
						// Handles an unrecognised type name. A null default makes the result null
						// and the method returns true. An enum default is parsed by name and falls
						// back to the default on failure. Any other default throws
						// DepositoryReadDataError inside the try, and the catch below wraps it
						// again.
						default:
							if (defaultValue == null)
								value = defaultValue;
							else if (defaultValue.GetType().IsEnum)
							{
								try
								{
									value = Enum.Parse(defaultValue.GetType(), strValue);
								}
								catch
								{
									value = defaultValue;
								}
							}
							else
								throw new DepositoryReadDataError(name);
							break;
					}
				}
				catch (Exception ex)
				{
					value = defaultValue;
					throw new DepositoryReadDataError(name, ex);
				}
				return true;
			}
			return false;
		}

		/// <summary>
		/// Returns the node's type attribute and its InnerText. For an Option element, InnerText is
		/// the CDATA inside its value child; for a Folder element it is the joined text of all
		/// descendants. On a miss, both outputs are set to empty strings.
		/// </summary>
		bool Search(string name, XmlNode root, ref string strType, ref string strValue)
		{
			XmlNode node = Search(name, root);
			if (node != null)
			{
				if (node.Attributes != null)
					strType = node.Attributes["type"].Value;
				strValue = node.InnerText;
				return true;
			}
			strType = "";
			strValue = "";
			return false;
		}

		/// <summary>
		/// Public form of the raw lookup. It works against the current folder and returns the
		/// unconverted type name and text.
		/// </summary>
		public bool Search(string name, ref string strType, ref string strValue)
		{
			return Search(name, fRoot, ref strType, ref strValue);
		}

		/// <summary>
		/// A null root means no document is loaded at this path, and it raises
		/// NotImplementedException. The message is the document's base URI followed by a resource
		/// string.
		/// </summary>
		XmlNode Search(string name, XmlNode root)
		{
			if (root == null)
			{
				string info = "";
				if (fLoginConfDoc != null)
					info += fLoginConfDoc.BaseURI ?? "";
				info += Properties.Resources.StrAddressToClosedDep;

				throw new NotImplementedException(info);
			}

			// Linear scan of the direct children only. The first child whose name attribute
			// matches is returned, so a later duplicate name is never reached. Nodes without a
			// name attribute fall into the catch and are skipped.
			if (root.HasChildNodes)
				for (int i = 0; i <= root.ChildNodes.Count - 1; i++)
				{
					XmlNode node = root.ChildNodes[i];
					string nodeName = "";
					try
					{
						if (node.Attributes != null)
							nodeName = node.Attributes["name"].Value;
					}
					catch
					{
						nodeName = "";
					}
					if (nodeName == name)
					{
						return root.ChildNodes[i];
					}
				}
			return null;
		}

		private void SaveDocByNode(XmlNode node)
		{
			if (node.OwnerDocument != null)
			{
				string BaseURIStr = node.OwnerDocument.BaseURI;
				int start = BaseURIStr.IndexOf(":///") + 4;
				BaseURIStr = BaseURIStr.Substring(start);
				node.OwnerDocument.Save(BaseURIStr);
			}
		}

		/// <summary>
		/// Выбор текущего каталога.
		/// </summary>
		/// <param name="root">Корневая директория.</param>
		/// <param name="newPath">Новый путь.</param>
		private void ChangePath(ref XmlNode root, string newPath)
		{
			// Descends one segment per recursive call. An empty path, or a lone slash or
			// backslash, leaves root unchanged. A missing segment is created as a Folder, so
			// merely navigating adds elements to the document. A child of any kind with that name,
			// including an Option, is descended into. For example, A/B finds or creates A, then
			// recurses with B.
			if (!string.IsNullOrWhiteSpace(newPath) && newPath != "/" && newPath != "\\" && root != null)
			{
				string dirName = GetFirstDirName(newPath, ref newPath);
				// Ищем новую текущую директорию
				var node = Search(dirName, root) ?? CreateFolder(dirName, root);
				if (node != null)
				{
					root = node;
					ChangePath(ref root, newPath);
				}
			}
		}

		/// <summary>
		/// Only an exact, case-sensitive first segment Common switches documents, and that segment
		/// is removed from path. Common/Layout/Main returns the common root with path Layout/Main.
		/// Settings/X returns the user root with the path unchanged.
		/// </summary>
		private XmlNode GetRootByPath(ref String path)
		{
			String tmpPath = null;
			String firstDir = GetFirstDirName(path, ref tmpPath);
			if (firstDir == CommonName)
			{
				path = tmpPath;
				return fCommonDoc.DocumentElement;
			}
			else
				return fLoginConfDoc.DocumentElement;
		}

		#region Methods for supporting CurrentPath in form PATH[address_1/address_2/../address_N]

		/// <summary>
		/// Splits at the first separator. For example, A/B/C gives A and B/C, and /A gives an empty
		/// segment and A. With no separator, the whole path is returned and correctPath becomes
		/// empty.
		/// </summary>
		public static string GetFirstDirName(string path, string sep, ref string correctPath)
		{
			//Кусок пути между sep
			int i = path.IndexOf(sep);
			if (i == -1)
			{
				i = path.Length;
			}
			string firstDir = path.Substring(0, i);
			if (i != path.Length)
			{
				correctPath = path.Substring(i + sep.Length);
			}
			else
				correctPath = "";
			return firstDir;
		}

		/// <summary>
		/// Splits on whichever separator comes first. Each separator is tried separately, and when
		/// both occur the shorter first segment wins. For example, A\B/C gives A\B for slash but A
		/// for backslash, so the result is A with remainder B/C. With neither separator, the path
		/// is returned whole.
		/// </summary>
		public static string GetFirstDirName(string path, ref string correctPath)
		{
			string tmpPath1 = "";
			string tmpDir1 = GetFirstDirName(path, @"/", ref tmpPath1);
			string tmpPath2 = "";
			string tmpDir2 = GetFirstDirName(path, @"\", ref tmpPath2);
			bool firstIsSubPath = (tmpDir1 != path);
			bool secondIsSubPath = (tmpDir2 != path);
			if (firstIsSubPath && !secondIsSubPath)
			{
				correctPath = tmpPath1;
				return tmpDir1;
			}
			else if (secondIsSubPath && !firstIsSubPath)
			{
				correctPath = tmpPath2;
				return tmpDir2;
			}
			else
				if (secondIsSubPath)
			{
				// Both separators are present. The shorter first segment is the one whose
				// separator appears earlier in the path.
				if (tmpDir1.Length < tmpDir2.Length)
				{
					correctPath = tmpPath1;
					return tmpDir1;
				}
				else
				{
					correctPath = tmpPath2;
					return tmpDir2;
				}
			}
			correctPath = tmpPath1;
			return tmpDir1;
		}

		/// <summary>
		/// Uses the platform path rules. For example, A\B\Opt returns Opt with correctPath A\B, and
		/// a bare Opt returns Opt with an empty correctPath.
		/// </summary>
		public static string GetLastDirName(string path, ref string correctPath)
		{
			correctPath = Path.GetDirectoryName(path);
			return Path.GetFileName(path);
		}

		#endregion

		/// <summary>
		/// A leaf option node paired with its folder path, measured from the node where
		/// CreateListInfo started and joined with Path.DirectorySeparatorChar.
		/// </summary>
		struct NodeRecordInfo
		{
			public string Path;			// Path, needed for recovery
			public XmlNode Node;		// XmlNode, needed for recovery
		}

		// Создает список листьев XmlNode в виде:
		//		root
		//			-	node_1
		//			-	node_2
		//			....
		//			-	node_n 
		//		В параметре listInfo копит словарь с информацией о XmlNode
		//		В поле path храниться путь записи относительно root для узла node
		//
		private void CreateListInfo(string curPath, XmlNode root, ref ArrayList listInfo)
		{

			// Заполнение Path
			ArrayList lists = ListOptions(root, false);
			// Search returns the first node with each name, so duplicate option names in one
			// folder produce repeated entries for that first node.
			foreach (string name in lists)
			{
				XmlNode node = Search(name, root);
				// Шаблон записи
				NodeRecordInfo nInfo = new NodeRecordInfo();
				nInfo.Path = curPath;
				nInfo.Node = node;
				listInfo.Add(nInfo);
			}

			// Рекусия с каждой папкой.
			ArrayList folders = ListOptions(root, true);
			// Folders are recursed after the folder's own options. With option X and folder F
			// holding option Y, the list is X with path "" and then Y with path F. A nested folder
			// G inside F gives the path F\G on Windows.
			foreach (string name in folders)
			{
				XmlNode node = Search(name, root);
				string newPath;
				if (curPath != "")
					newPath = curPath + Path.DirectorySeparatorChar + name;
				else
					newPath = name;
				CreateListInfo(newPath, node, ref listInfo);
			}

		}

		/// <summary>
		/// Returns the names of direct children, split by whether the type attribute equals the
		/// Folder type name. Children missing either attribute are skipped. The order is document
		/// order, and duplicates are kept.
		/// </summary>
		ArrayList ListOptions(XmlNode root, bool sFolder)
		{
			ArrayList list = new ArrayList();
			if (root.HasChildNodes)
				foreach (XmlNode node in root.ChildNodes)
				{
					string nodeName = "";
					string type = "";
					try
					{
						if (node.Attributes != null)
						{
							nodeName = node.Attributes["name"].Value;
							type = node.Attributes["type"].Value;
						}
					}
					catch
					{
						nodeName = "";
						type = "";
					}
					if (nodeName != "")
					{
						if (sFolder)
						{
							if (type == typeof(Folder).ToString())
							{
								list.Add(nodeName);
							}
						}
						else
						{
							if (type != typeof(Folder).ToString())
							{
								list.Add(nodeName);
							}
						}
					}
				}
			return list;
		}

		public void Close()
		{ }

		/// <summary>
		/// The name may include a path. Its directory part temporarily becomes CurrentPath, so a
		/// Common prefix and folder creation both apply, and the first matching child is removed.
		/// Only the in-memory document changes until Save runs.
		/// </summary>
		public bool DeleteNode(string name)
		{
			string oldPath = CurrentPath;
			string newPath = Path.GetDirectoryName(name);
			string fName = Path.GetFileName(name);
			// Path.GetDirectoryName of a bare name such as X returns an empty string, so the
			// current folder stays in use.
			if (newPath != "" && newPath != fName)
			{
				CurrentPath = newPath;
				name = fName;
			}
			bool res;
			XmlNode node = Search(name, fRoot);
			if (node != null)
			{
				XmlNode parent = node.ParentNode;
				if (parent != null) parent.RemoveChild(node);
				res = true;
			}
			else res = false;
			// Restoring goes through the setter, which resolves fRoot again from the saved path
			// string.
			if (CurrentPath != oldPath) CurrentPath = oldPath;
			return res;
		}

		/// <summary>
		/// Whenever Search reports false, the caller's default is returned, whether the node was
		/// absent, had empty text, or held a dock layout.
		/// </summary>
		object DoRead(String name, object defaultValue)
		{
			object value = null;
			if (Search(name, defaultValue, ref value))
				return value;
			return defaultValue;
		}

		public object Read(String name, object defaultValue)
		{
			return DoRead(name, defaultValue);
		}

		/// <summary>
		/// The default is passed through to Search, so enum and dock-panel handling still apply.
		/// The result is then converted to T by ConvertObject.
		/// </summary>
		public T ReadT<T>(String name, T defaultValue)
		{
			var res = DoRead(name, defaultValue);
			return ConvertObject<T>(res);
		}

		/// <summary>
		/// A null option is ignored, so any existing entry stays unchanged. An existing node is
		/// refreshed in place. A new node is appended without raising OnChangeOption. Changes stay
		/// in memory until Save.
		/// </summary>
		public void Write(String name, object option)
		{
			if (option != null)
			{
				Type type = option.GetType();
				// The byte[] test has to come before the general array test, because byte[] is
				// also an array. Otherwise byte arrays would be binary-serialized as ObjectData
				// instead of stored as plain base64. Strings and value types pass through
				// unwrapped and are formatted by OptionToString.
				if (!type.IsValueType)
				{
					// byte array is stored as base64 text
					if (type == typeof(byte[]))
						option = new BinData((byte[])option);
					else if (type.IsSubclassOf(typeof(Common.SimpleSerializedData)) ||
						type.IsArray)
						option = new ObjectData(option);
					else if (type == typeof(DockPanel))
						option = new DockPanelData(option);
				}

				XmlNode OptionNode = Search(name, fRoot);
				// Переписать существующий option
				if (OptionNode != null)
				{
					// An ObjectData value raises OnChangeOption even when its serialized text is
					// unchanged. Any other value raises it only when RefreshValue reports a
					// difference.
					var saved = RefreshValue(OptionNode, option);

					// Изменение свойств экрана остваляет объект не изённым, так как изменяются свойства дочернего свойства объекта Depository.DockPanelData
					// ReSharper disable once SuspiciousTypeConversion.Global
					if (OnChangeOption != null && (saved || option is ObjectData))
						OnChangeOption(name, option, fCurrentPath);

				}
				// Записать новый option
				else
					Rec(option, name, fRoot);
			}
		}

		/// <summary>
		/// Compares the new text with the node's current InnerText. For example, a stored Int32 5
		/// written as 6 changes to "6" and returns true, while writing 5 again returns false.
		/// Folder nodes are left untouched, but any difference still returns true.
		/// </summary>
		private bool RefreshValue(XmlNode OptionNode, object option)
		{
			var newValue = OptionToString(option);
			string curValue = OptionNode.InnerText;
			if (!string.Equals(newValue, curValue))
			{
				XmlDocument doc = OptionNode.OwnerDocument;
				// ReSharper disable once PossibleNullReferenceException
				if (OptionNode.Attributes != null)
				{
					string type = OptionNode.Attributes["type"].Value;
					// The type attribute is updated to the new runtime type, so writing a
					// different kind of value under the same name also changes how Search will
					// read it.
					if (type.IndexOf("Depository+Folder") < 0)
					{
						if (doc != null)
						{
							if (type != option.GetType().ToString())
								OptionNode.Attributes["type"].Value = option.GetType().ToString();

							XmlNode nCurValue = doc.CreateCDataSection(newValue);

							XmlNode value = doc.CreateElement("value");
							value.AppendChild(nCurValue);

							// Relies on the value element being the Option's first child, which is
							// how Rec and AppendOptionNode build every Option element.
							OptionNode.ChildNodes[0].InnerXml = value.InnerXml;
						}
					};
				}
				return true;
			}
			return false;
		}

		/// <summary>
		/// Creates name and type attributes from the option's runtime type. The new element goes at
		/// the end of root, and the node is returned; the result is null when root has no owner
		/// document.
		/// </summary>
		private XmlNode Rec(object option, string name, XmlNode root)
		{
			XmlNode newNode = null;
			XmlDocument OwnerDoc = root.OwnerDocument;
			if (OwnerDoc != null)
			{
				XmlNode textnode = OwnerDoc.CreateTextNode(name);
				XmlAttribute xaName = OwnerDoc.CreateAttribute("name");
				xaName.AppendChild(textnode);
				string xaType = option.GetType().ToString();
				XmlNode txtNode = OwnerDoc.CreateTextNode(xaType);
				XmlAttribute xaType1 = OwnerDoc.CreateAttribute("type");
				xaType1.AppendChild(txtNode);

				// Folder elements get no value child. Only Option elements carry the CDATA text.
				if (xaType.IndexOf("Depository+Folder") >= 0)
				{
					// option is just a folder
					newNode = OwnerDoc.CreateElement("Folder");
				}
				else
				{
					newNode = OwnerDoc.CreateElement("Option");

					string sVal = OptionToString(option);

					XmlNode value = OwnerDoc.CreateCDataSection(sVal);
					XmlNode valueNode = OwnerDoc.CreateElement("value");
					valueNode.AppendChild(value);
					newNode.AppendChild(valueNode);
				}
				// ReSharper disable once PossibleNullReferenceException
				if (newNode.Attributes != null)
				{
					newNode.Attributes.Append(xaName);
					newNode.Attributes.Append(xaType1);
				}
			}
			if (newNode != null)
				root.AppendChild(newNode);
			return newNode;
		}

		/// <summary>
		/// Double, Decimal and DateTime are formatted with en-US, which matches the en-US parsing
		/// in Search. Every other value uses its own ToString, including BinData, which yields
		/// base64. For example, the double 1.5 is stored as 1.5 regardless of the thread culture.
		/// </summary>
		private string OptionToString(object option)
		{
			string type = option.GetType().ToString();
			string sVal;
			if (type == "System.Double") sVal = ((Double)option).ToString(cie.NumberFormat);
			else
				if (type == "System.Decimal") sVal = ((Decimal)option).ToString(cie.NumberFormat);
			else
				if (type == "System.Single.Double") sVal = ((Single)option).ToString(cie.NumberFormat);
			else
				if (type == "System.DateTime") sVal = ((DateTime)option).ToString(cie.DateTimeFormat);
			else sVal = option.ToString();
			return sVal;
		}

		/// <summary>
		/// CurrentPath is left at currentPath afterwards, so later calls without a path operate
		/// there.
		/// </summary>
		public void Write(string currentPath, String name, object option)
		{
			CurrentPath = currentPath;
			Write(name, option);
		}


		/// <summary>
		/// The common document is saved first, then the user document. Each goes to a random
		/// temporary file in depositoryFolder first. On success, the previous file may be moved to
		/// backup; then the target is deleted and the temporary file is moved into its place. A
		/// failed step is logged and only marks its document as failed. Save leaves CurrentPath at
		/// the user root.
		/// </summary>
		public void Save(bool savePrevSettingsToBackup = true)
		{
			// A backup is made only when both static flags are set. SettingsBackupNeeded is
			// cleared on every call, so one request covers one Save.
			var needBackup = SettingsBackupActive && SettingsBackupNeeded;
			SettingsBackupNeeded = false;

			bool commonFailed = false, UserFailed = false;

			// Writing with an empty path moves CurrentPath to the root of the user document, and
			// the path stays there after Save returns.
			Write("", "VersionDepository", VersionDepository);

			string tmpFileName;
			string fileName;

			#region Сохранение Configuration

			if (singleMode)
			{
				// In single mode the common document is written only when its file existed at
				// construction.
				if (singleCommonFileName != "")
				{
					// Writing through a temporary file means a failed write leaves the existing
					// target untouched.
					tmpFileName = depositoryFolder + Path.DirectorySeparatorChar +
								  Path.GetRandomFileName();
					try
					{
						XmlWriter wr = XmlWriter.Create(tmpFileName, GetXmlWriterSettings);
						fCommonDoc.Save(wr);
						wr.Close();
					}
					catch (Exception ex)
					{
						Log.Error(ex.Message, ex);
						commonFailed = true;
					}
					if (!commonFailed)
					{
						try
						{
							if (SettingsBackupActive)
							{
								if (!Directory.Exists(NSConfigBackupDir))
									Directory.CreateDirectory(NSConfigBackupDir);

								// Builds the backup name from the file name, the per-process GUID
								// suffix and the NSConfig extension. For example, Common.NSConfig
								// becomes NSConfigBackup\Common.{guid}.NSConfig. The existence
								// check means each file is moved to backup at most once per
								// suffix, that is, once per process.
								var savePreviousBackupName =
									NSConfigBackupDir + Path.DirectorySeparatorChar +
									Path.GetFileNameWithoutExtension(singleCommonFileName) + "." +
									nsConfigBackupSuffix + ".NSConfig";

								// Moving the old file away before the delete below is what keeps
								// it. File.Delete on the path that has just been moved then has
								// nothing to remove.
								if (needBackup && savePrevSettingsToBackup && !File.Exists(savePreviousBackupName))
								{
									File.Move(singleCommonFileName, savePreviousBackupName);
									File.SetLastWriteTime(savePreviousBackupName, DateTime.Now);
								}
							}
						
							// The target is deleted before the move because File.Move does not
							// overwrite an existing file.
							File.Delete(singleCommonFileName);
							File.Move(tmpFileName, singleCommonFileName);
						}
						catch (Exception ex)
						{
							Log.Error(ex.Message, ex);
							commonFailed = true;
						}
					}
				}
			}
			else
				if (CommonName != "")
				{
					fileName = depositoryFolder + Path.DirectorySeparatorChar + CommonFileName;
					tmpFileName = depositoryFolder + Path.DirectorySeparatorChar +
								  Path.GetRandomFileName();
					try
					{
						XmlWriter wr = XmlWriter.Create(tmpFileName, GetXmlWriterSettings);
						fCommonDoc.Save(wr);
						wr.Close();
					}
					catch (Exception ex)
					{
						Log.Error(ex.Message, ex);
						commonFailed = true;
					}
					if (!commonFailed)
					{
						try
						{
							if (SettingsBackupActive)
							{
								if (!Directory.Exists(NSConfigBackupDir))
									Directory.CreateDirectory(NSConfigBackupDir);
								var savePreviousBackupName =
									NSConfigBackupDir + Path.DirectorySeparatorChar +
									Path.GetFileNameWithoutExtension(fileName) + "." +
									nsConfigBackupSuffix + ".NSConfig";
								if (needBackup && savePrevSettingsToBackup && !File.Exists(savePreviousBackupName))
								{
									// Делаем резервную копию в папку архивов
									File.Move(fileName, savePreviousBackupName);

									//Ставим текущую дату на файл, чтобы не пропал от удаления всех файлов старше определённого числа
									File.SetLastWriteTime(savePreviousBackupName, DateTime.Now);
								}
							}

							// Заменяем файл настроек файлом
							File.Delete(fileName);
							File.Move(tmpFileName, fileName);
						}
						catch (Exception ex)
						{
							Log.Error(ex.Message, ex);
							commonFailed = true;
						}
					}
				}

			#endregion

			#region Сохранение User Config

			if (singleMode)
				fileName = singleFileName;
			else
				fileName = depositoryFolder + Path.DirectorySeparatorChar + deposFileName;

			// In single mode a file name is required. In folder mode the save is skipped only for
			// ..NSConfig, the name deposFileName builds when both Login and Configuration are
			// null.
			if (singleMode && fileName != "" || !singleMode && deposFileName != ".." + Depository.ExtensionDepository)
			{
				tmpFileName = depositoryFolder + Path.DirectorySeparatorChar +
							  Path.GetRandomFileName();
				try
				{
					XmlWriter wr = XmlWriter.Create(tmpFileName, GetXmlWriterSettings);
					fLoginConfDoc.Save(wr);
					wr.Close();
				}
				catch (Exception ex)
				{
					Log.Error(ex.Message, ex);
					UserFailed = true;
				}
				if (!UserFailed)
				{
					try
					{
						if (SettingsBackupActive)
						{
							if (!Directory.Exists(NSConfigBackupDir))
								Directory.CreateDirectory(NSConfigBackupDir);
							var savePreviousBackupName =
								NSConfigBackupDir + Path.DirectorySeparatorChar +
								Path.GetFileNameWithoutExtension(fileName) + "." + nsConfigBackupSuffix +
								".NSConfig";
							if (needBackup && savePrevSettingsToBackup && !File.Exists(savePreviousBackupName))
							{
								// Делаем резервную копию в папку архивов
								File.Move(fileName, savePreviousBackupName);

								//Ставим текущую дату на файл, чтобы не пропал от удаления всех файлов старше определённого числа
								File.SetLastWriteTime(savePreviousBackupName, DateTime.Now);
							}
						}

						// Заменяем файл настроек файлом
						File.Delete(fileName);
						File.Move(tmpFileName, fileName);
					}
					catch (Exception ex)
					{
						Log.Error(ex.Message, ex);
						UserFailed = true;
					}
				}
			}
			
			#endregion

			//Очистка неиспользуемых файлов
			checkNSConfigBackupFiles();

			// All caught save errors lead to a single message box here. Save itself does not
			// rethrow them.
			if (commonFailed || UserFailed)
			{
				System.Windows.Forms.MessageBox.Show(Properties.Resources.StrSaveError, Properties.Resources.StrError,
					System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
			}
		}

		/// <summary>
		/// Очищает папку backup от устаревших файлов конфигурации.
		/// </summary>
		void checkNSConfigBackupFiles()
		{
			try
			{
				// Builds the names of existing user files without the extension, in upper case.
				// For example, user1.Default.NSConfig gives USER1.DEFAULT.
				var lstLogin = GetListLogins("." + ExtensionDepository)?.Cast<string>().ToList().ConvertAll(u => u.ToUpper());
				var di = new DirectoryInfo(NSConfigBackupDir);
				var lstFiles = di.GetFiles("*." + Depository.ExtensionDepository).ToList();

				List<string> listGuids = new List<string>();
				List<string> listSingleDepos = new List<string>();

				if (lstFiles != null)
				{
					for (int i = lstFiles.Count - 1; i >= 0; i--)
					{
						var f = lstFiles[i];
						var fName = f.Name;
						// A backup name such as user1.Default.{g}.NSConfig splits into user1,
						// Default, {g} and NSConfig. All segments except the last two rebuild
						// USER1.DEFAULT, and the second-to-last is the GUID suffix.
						var splittedName = fName.Split('.');
						string thisEntireName = null;
						if (splittedName.Length >= 3)
						{

							// Rejoins every segment before the suffix with dots, so configuration
							// names that contain dots still match the login list.
							for (int j = 0; j < splittedName.Length - 2; j++)
							{
								if (j > 0)
									thisEntireName += ".";
								thisEntireName += splittedName[j];
							}

							thisEntireName = thisEntireName?.ToUpper();

							if (thisEntireName != null && CommonName.ToUpper() != thisEntireName)
							{
								if (lstLogin.Contains(thisEntireName))
								{
									// Only brace-wrapped suffixes count. Common backups and
									// backups of user files that no longer exist contribute no
									// suffix here.
									var thisDepositoryPart = splittedName[splittedName.Length - 2];
									if (thisDepositoryPart.StartsWith("{") && thisDepositoryPart.EndsWith("}") &&
										!listGuids.Contains(thisDepositoryPart))
									{
										listGuids.Add(thisDepositoryPart);
										if (!listSingleDepos.Contains(thisEntireName))
											listSingleDepos.Add(thisEntireName);
									}
								}
							}
						}
					}


					// Backups are matched by name prefix and sorted newest first, and the suffixes
					// of all but the three newest are dropped. A suffix is shared by every file
					// saved in one process, so dropping it also removes other files carrying it in
					// the final pass.
					foreach (var fUserName in listSingleDepos)
					{
						var LOGIN = fUserName.ToUpper();
						var filesForThisUser =
							lstFiles.Where(f => f.Name.ToUpper().StartsWith(LOGIN))
								.OrderByDescending(x => x.LastWriteTime)
								.ToList();

						if (filesForThisUser != null)
						{
							// Starting at index 3 keeps the three newest backups. With five
							// backups for USER1.DEFAULT, indices 3 and 4 lose their suffixes.
							for (int i = 3; i < filesForThisUser.Count; i++)
							{
								var name = filesForThisUser[i].Name;
								var currGuid = listGuids.FirstOrDefault(s => name.Contains(s));
								if (currGuid != null)
									listGuids.Remove(currGuid);
							}
						}
					}

					// Deletes every backup whose name contains none of the remaining suffixes.
					// Common backups survive only when a kept user backup shares their suffix. Any
					// exception is logged and swallowed.
					for (int i = lstFiles.Count - 1; i >= 0; i--)
					{
						var f = lstFiles[i];
						var name = f.Name;
						if (listGuids.FirstOrDefault(suffix => name.Contains(suffix)) == null)
							File.Delete(f.FullName);
					}
				}
			}
			catch (Exception ex)
			{
				Log.Error(ex.Message, ex);
			}

		}

		/// <summary>
		/// Восстановление настроек из резервной копии с помощью окна с диалогом поиска
		/// </summary>
		/// <param name="restorableNSConfigFileName">Имя файла конфигурации пользователя.</param>
		/// <param name="commonFileName">Имя файла конфигурации Common.NSConfig для данного файла пользователя, выбранное в окне с диалогом поиска.</param>
		/// <param name="userFileName">выбранное в окне с диалогом поиска имя файла конфигурации {логин}.{guid}.NSConfig для данного файла пользователя</param>
		/// <returns>результат работы: true - была  выбрана версия для восстановления; false - пользователь отказался сохранять; null - не было найдено ни одной резервной версии</returns>
		public bool? GetNSConfigFromBackup(string restorableNSConfigFileName, ref string commonFileName, ref string userFileName)
		{
			// Returns null when there is no usable name, no backups, no GUID segment, or an
			// exception. It returns false when the dialog is cancelled, and true with both ref
			// parameters filled when a backup is chosen.
			try
			{
				if (string.IsNullOrEmpty(restorableNSConfigFileName))
					return null;
				// The login here is the file name without its extension. For example,
				// user1.Default.NSConfig gives user1.Default, which is compared as an upper-case
				// name prefix.
				var currentLogin = Path.GetFileNameWithoutExtension(restorableNSConfigFileName);
				if (string.IsNullOrWhiteSpace(currentLogin))
					return null;

				var LOGIN = currentLogin.ToUpper();
				var di = new DirectoryInfo(NSConfigBackupDir);
				// Backups are listed newest first by last write time. Save refreshes that time on
				// each backup it moves.
				var lstFiles =
					di.GetFiles("*." + Depository.ExtensionDepository)
						.Where(f => !f.Name.Equals(CommonName) && f.Name.ToUpper().StartsWith(LOGIN))
						.OrderByDescending(x => x.LastWriteTime)
						.ToList();

				if (lstFiles == null || lstFiles.Count == 0)
					return null;

				// A null result from the dialog is treated as the user declining to restore.
				var selectedFile = SettingsBackupWnd.Ask(lstFiles);
				if (selectedFile == null)
					return false;

				var selectedFileName = selectedFile.Name;
				var splittedName = selectedFileName.Split('.');
				string thisDepositoryPart = null;
				if (splittedName.Length >= 3)
				{
					var depositoryPart = splittedName[splittedName.Length - 2];
					if (depositoryPart.StartsWith("{") && depositoryPart.EndsWith("}"))
						thisDepositoryPart = depositoryPart;
				}

				if (thisDepositoryPart == null)
					return null;

				// The common backup is paired by the same GUID segment. For example,
				// user1.Default.{g}.NSConfig maps to NSConfigBackup\Common.{g}.NSConfig. Whether
				// that file exists is not checked here.
				commonFileName = NSConfigBackupDir + Path.DirectorySeparatorChar + "Common." + thisDepositoryPart + ".NSConfig";
				userFileName = selectedFile.FullName;
				return true;
			}
			catch (Exception ex)
			{
				Log.Error(ex.Message, ex);
				return null;
			}

		}

		/// <summary>
		/// Deletes only the user file, not Common. Clearing fLoaded lets Load run again, which
		/// imports DefaultOptions.NSConfig or a fresh empty file and raises OnCreateConfig.
		/// </summary>
		public void Reset()
		{
			var FullFileName = depositoryFolder + Path.DirectorySeparatorChar + deposFileName;
			File.Delete(FullFileName);
			fLoaded = false;
			Load();
		}

		/// <summary>
		/// Like the path-taking Write, this leaves CurrentPath at currentPath.
		/// </summary>
		object DoRead(String currentPath, String name, object defaultValue)
		{
			CurrentPath = currentPath;
			return DoRead(name, defaultValue);
		}

		public object Read(String currentPath, String name, object defaultValue)
		{
			return DoRead(currentPath, name, defaultValue);
		}

		/// <summary>
		/// A value whose runtime type already is T is returned as is. Anything else goes through
		/// Convert.ChangeType. For example, a stored Int32 5 read as long gives 5L.
		/// </summary>
		T ConvertObject<T>(object value)
		{
			if (value == null)
				return (T)value;

			var valType = value.GetType();
			if (valType != typeof(T))
				return (T)System.Convert.ChangeType(value, typeof(T));
			return (T)value;
		}


		public T ReadT<T>(String currentPath, String name, T defaultValue)
		{
			var res = DoRead(currentPath, name, defaultValue);
			return ConvertObject<T>(res);
		}


		/// <summary>
		/// Сохраняет на хранение содержимое файла fileName.
		/// </summary>
		/// <param name="name"></param>
		/// <param name="fileName"></param>
		public void WriteFile(string name, string fileName)
		{
			// A missing file is ignored. Otherwise the whole file is read into memory and stored
			// as a base64 BinData option.
			if (File.Exists(fileName))
			{
				using (FileStream fs = new FileStream(fileName, FileMode.Open))
				{
					byte[] b = new byte[fs.Length];
					fs.Read(b, 0, (int)fs.Length);
					Write(name, b);
				}
			}
		}


		/// <summary>
		/// Сохраняет массив строк.
		/// </summary>
		/// <param name="name"></param>
		/// <param name="strs"></param>
		public void WriteStrings(string name, string[] strs)
		{
			// Each string is written length-prefixed by BinaryWriter. An empty array becomes a
			// single #null marker, and a null array stores nothing.
			if (strs != null)
			{
				using (MemoryStream mStream = new MemoryStream())
				{
					BinaryWriter writer = new BinaryWriter(mStream);
					if (strs.Length == 0)
					{
						writer.Write("#null");
					}
					else
					{
						foreach (string str in strs)
							writer.Write(str);
					}
					// GetBuffer can return unused zero bytes past the written length. ReadStrings
					// reads each of them as a zero-length string and drops it.
					byte[] res = mStream.GetBuffer();
					Write(name, res);
				}
			}
		}

		/// <summary>
		/// читает массив строк.
		/// </summary>
		/// <param name="name"></param>
		public string[] ReadStrings(String name)
		{
			// A missing option gives null from Read, and this method then returns null. The value
			// must have been stored as bytes, as WriteStrings does.
			byte[] buff = (byte[])Read(name, null);
			if (buff != null)
			{
				using (MemoryStream mStream = new MemoryStream(buff))
				{
					BinaryReader reader = new BinaryReader(mStream);
					List<string> strs = new List<string>();
					while (mStream.Position < mStream.Length)
					{
						string str = reader.ReadString();
						// Empty strings and literal #null entries are dropped. So a, "", b reads
						// back as a, b, and an empty array reads back as an empty array.
						if (str != "" && str != "#null")
							strs.Add(str);
					}
					return strs.ToArray();
				}
			}
			return null;
		}




		/// <summary>
		/// Сохраняет содержимое файла, сохраненного на хранение под именем name, в файл fileName
		/// </summary>
		/// <param name="name"></param>
		/// <param name="fileName"></param>
		public void ReadFile(String name, String fileName)
		{
			// The target file is created or truncated before the option is read, so a missing
			// option leaves an empty file.
			using (FileStream fs = new FileStream(fileName, FileMode.Create))
			{
				byte[] buff = (byte[])Read(name, null);
				if (buff != null)
					fs.Write(buff, 0, buff.Length);
			}
		}




		public void SetStoragePlace(string name, StoragePlace place)
		{
			XmlNode node = Search(name, fRoot);
			if (node != null)
			{
			}
		}

		/// <summary>
		/// Holds raw bytes that are stored as base64 text. ToString gives that text through
		/// OptionToString, and the string constructor decodes it.
		/// </summary>
		public class BinData
		{
			public byte[] Buff;

			public override string ToString()
			{
				if (Buff != null)
					return System.Convert.ToBase64String(Buff);
				else
					return "";
			}

			/// <summary>
			/// An empty string leaves Buff null. Any other text must be valid base64, or
			/// FromBase64String throws.
			/// </summary>
			public void ConvertFromString(string str)
			{
				if (str != "")
				{
					Buff = System.Convert.FromBase64String(str);
				}
			}
			public void ConvertFromBytes(byte[] data)
			{
				// Clones the array, so later changes to the caller's array do not alter the stored
				// copy.
				if (data != null)
					Buff = (byte[])data.Clone();
			}

			public BinData(byte[] data)
			{
				ConvertFromBytes(data);
			}

			public BinData(string str)
			{
				ConvertFromString(str);
			}
		}

		/// <summary>
		/// Stores a BinaryFormatter serialization of an object as base64. The string constructor
		/// restores the object into BuffObject.
		/// </summary>
		public class ObjectData : BinData
		{
			public object BuffObject;

			/// <summary>
			/// Serializes into memory first, then copies the stream contents into Buff.
			/// </summary>
			public ObjectData(object data)
				: base("")
			{

				using (MemoryStream mem = new MemoryStream())
				{
					BinaryFormatter binForm = new BinaryFormatter();
					binForm.Serialize(mem, data);
					try
					{
						Buff = new byte[mem.Length];
						mem.Seek(0, SeekOrigin.Begin);
						mem.Read(Buff, 0, Buff.Length);
					}
					catch (Exception)
					{
					}
				}
			}


			/// <summary>
			/// The base constructor has already decoded the base64 into Buff before this stream is
			/// created. Deserialization resolves every type through OptionTypesBinder.
			/// </summary>
			public ObjectData(string str)
				: base(str)
			{

				using (MemoryStream ms = new MemoryStream(Buff))
				{
					BinaryFormatter binForm = new BinaryFormatter();
					binForm.Binder = new OptionTypesBinder();
					BuffObject = binForm.Deserialize(ms);
				}
			}

			/// <summary>
			/// Пропускает только типы, которые могут лежать в значении, записанном Write как ObjectData:
			/// массивы, наследники SimpleSerializedData и типы их полей (каналы ECGDeviceState - DeviceChannelState).
			/// </summary>
			class OptionTypesBinder : SerializationBinder
			{
				/// <summary>
				/// Resolves the type by name and assembly. Anything unresolved or not allowed by
				/// IsOptionType throws SerializationException, which aborts deserialization; Search
				/// then reports it as DepositoryReadDataError.
				/// </summary>
				public override Type BindToType(string assemblyName, string typeName)
				{
					Type type = Type.GetType(typeName + ", " + assemblyName);
					if (type == null || !IsOptionType(type))
						throw new SerializationException(typeName);
					return type;
				}

				/// <summary>
				/// Checks array element types and List&lt;T&gt; arguments recursively. For example,
				/// int[][] comes down to int and passes, List&lt;string&gt; passes, and a
				/// Dictionary does not.
				/// </summary>
				static bool IsOptionType(Type type)
				{
					if (type.IsArray)
						return IsOptionType(type.GetElementType());
					if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
						return IsOptionType(type.GetGenericArguments()[0]);
					return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal) || type == typeof(DateTime) ||
						type.IsSubclassOf(typeof(Common.SimpleSerializedData)) || type.FullName == "MelraVex.Devices.DeviceChannelState";
				}
			}
		}

		/// <summary>
		/// Holds a DockPanel layout as produced by its SaveToStream. The reading constructor
		/// applies the layout to the given panel at once.
		/// </summary>
		public class DockPanelData : BinData
		{
			public DockPanelData(object dockPanel)
				: base("")
			{
				using (MemoryStream mem = new MemoryStream())
				{
					((DockPanel)dockPanel).SaveToStream(mem);
					try
					{
						Buff = new byte[mem.Length];
						mem.Seek(0, SeekOrigin.Begin);
						mem.Read(Buff, 0, Buff.Length);
					}
					catch (Exception) { }
				}
			}

			/// <summary>
			/// The base constructor decodes the base64 first. A null dockPanel skips loading, so
			/// the layout is decoded but not applied.
			/// </summary>
			public DockPanelData(string str, object dockPanel)
				: base(str)
			{

				using (MemoryStream ms = new MemoryStream(Buff))
				{
					if (dockPanel != null)
						((DockPanel)dockPanel).LoadFromStream(ms);
				}
			}
		}
		/// <summary>
		/// Marker type. Only its type name, written into the type attribute, distinguishes folders
		/// from options.
		/// </summary>
		class Folder
		{ }

		/// <summary>
		/// Raised by Write only when an existing option is refreshed, not when a new one is
		/// appended.
		/// </summary>
		public event CnangeOptionDelegate OnChangeOption;
		/// <summary>
		/// Raised at the end of every Import that does not return early through
		/// RestoreNSConfigFile.
		/// </summary>
		public event EventHandler OnChangeConfig;
		/// <summary>
		/// Raised by Load when the user's own file was missing.
		/// </summary>
		public event EventHandler OnCreateConfig;

		/// <summary>
		/// Copies all children of the folder at dirName into the same path in the destination file.
		/// Anything already at that path is replaced, and the rest of the destination file is kept.
		/// Setting CurrentPath here can create the folder in the source document. The previous path
		/// is restored at the end.
		/// </summary>
		public void ExportFromDir(string dirName, string DestinationFileName, bool DeleteExistentFile)
		{
			string oldPath = fCurrentPath;
			CurrentPath = dirName;
			if (DeleteExistentFile && File.Exists(DestinationFileName))
			{
				File.Delete(DestinationFileName);
			}
			if (!File.Exists(DestinationFileName))
				CreateDepFile(DestinationFileName);
			XmlDocument newXmlDoc = new XmlDocument();
			newXmlDoc.Load(DestinationFileName);
			XmlNode newRoot = newXmlDoc.DocumentElement;

			// A leading Common segment selects the source document but is not repeated as a folder
			// in the exported file.
			string correctPath = "";
			string rootName = GetFirstDirName(dirName, ref correctPath);
			if (rootName == CommonName)
			{
				dirName = correctPath;
			}

			// Creates the folder chain in the destination document, just as navigation does in
			// this one.
			ChangePath(ref newRoot, dirName);

			XmlNode tmpNode = fRoot.Clone();
			newRoot.InnerXml = tmpNode.InnerXml;

			newXmlDoc.Save(DestinationFileName);
			CurrentPath = oldPath;
		}

		/// <summary>
		/// Merges every leaf option of another file into the matching paths here, creating folders
		/// as needed. A missing or unparseable file changes nothing. Copied options keep their type
		/// attribute and text, rebuilt as new Option elements.
		/// </summary>
		public void AddFromFile(string fileName, bool deleteOld)
		{
			string oldPath = CurrentPath;
			bool needSave;
			ArrayList nodesOfImportedFile = new ArrayList();
			XmlDocument newXmlDoc = new XmlDocument();
			bool needInit = false;
			// Both a missing file and a load failure set needInit. This method does nothing
			// further in either case.
			if (File.Exists(fileName))
			{
				try
				{
					newXmlDoc.Load(fileName);
				}
				catch
				{
					needInit = true;
				}
			}
			else
				needInit = true;

			if (!needInit)
			{
				XmlNode newRoot = newXmlDoc.DocumentElement;
				// The paths are relative to the imported file's root. Each one is applied through
				// the CurrentPath setter, so a first segment Common targets the common document.
				CreateListInfo("", newRoot, ref nodesOfImportedFile);
				foreach (NodeRecordInfo nDic in nodesOfImportedFile)
				{
					CurrentPath = nDic.Path;
					// ReSharper disable once PossibleNullReferenceException
					if (nDic.Node.Attributes != null)
					{
						string nodeName = nDic.Node.Attributes["name"].Value;
						XmlNode curNode = Search(nodeName, fRoot);
						// With deleteOld, an existing option of the same name is removed and the
						// imported one is appended at the end of the folder.
						if (deleteOld)
						{
							if (curNode != null)
							{
								fRoot.RemoveChild(curNode);
							}
							XmlDocument ownerDoc = fRoot.OwnerDocument;
							string type = nDic.Node.Attributes["type"].Value;

							if (ownerDoc != null)
							{
								XmlNode name = ownerDoc.CreateTextNode(nodeName);
								XmlNode tname = ownerDoc.CreateTextNode(type);
								XmlAttribute xaName = ownerDoc.CreateAttribute("name");
								XmlAttribute xatType = ownerDoc.CreateAttribute("type");
								xaName.AppendChild(name);
								xatType.AppendChild(tname);
								XmlNode newNode = ownerDoc.CreateElement("Option");
								XmlNode value = ownerDoc.CreateCDataSection(nDic.Node.InnerText);
								XmlNode valueNode = ownerDoc.CreateElement("value");
								valueNode.AppendChild(value);
								newNode.AppendChild(valueNode);
								// ReSharper disable once PossibleNullReferenceException
								if (newNode.Attributes != null)
								{
									newNode.Attributes.Append(xaName);
									newNode.Attributes.Append(xatType);
								}
								fRoot.AppendChild(newNode);
							}
						}
						else
						{
							needSave = false;
							if (curNode != null)
							{
								// Even without deleteOld, the ProgramVersion option and anything
								// in these three folders are always replaced from the imported
								// file. For example, an existing option in ProtocolPatterns is
								// removed and re-added.
								if (
									nodeName == "ProgramVersion" || CurrentPath == "NeuroAudio\\TestsSetup\\TestsLeads"
									  || CurrentPath == "NeuroAudio\\TestsSetup\\TestsTemplates" || CurrentPath == "ProtocolPatterns")
								{
									fRoot.RemoveChild(curNode);
									needSave = true;
								}
							}
							if (curNode == null || needSave)
							{
								XmlDocument ownerDoc = fRoot.OwnerDocument;
								string type = nDic.Node.Attributes["type"].Value;

								if (ownerDoc != null)
								{
									XmlNode name = ownerDoc.CreateTextNode(nodeName);
									XmlNode tname = ownerDoc.CreateTextNode(type);
									XmlAttribute xaName = ownerDoc.CreateAttribute("name");
									XmlAttribute xatType = ownerDoc.CreateAttribute("type");
									xaName.AppendChild(name);
									xatType.AppendChild(tname);
									XmlNode newNode = ownerDoc.CreateElement("Option");
									XmlNode value = ownerDoc.CreateCDataSection(nDic.Node.InnerText);
									XmlNode valueNode = ownerDoc.CreateElement("value");
									valueNode.AppendChild(value);
									newNode.AppendChild(valueNode);
									// ReSharper disable once PossibleNullReferenceException
									if (newNode.Attributes != null)
									{
										newNode.Attributes.Append(xaName);
										newNode.Attributes.Append(xatType);
									}
									fRoot.AppendChild(newNode);
								}
							}
						}
					}
				}
			}
			CurrentPath = oldPath;
		}

		/// <summary>
		/// Imports only options whose recorded path contains SourcePath, and moves them under
		/// DestanationPath. For example, with SourcePath A and DestanationPath D, an option at A\B
		/// lands in D\B. With an empty SourcePath, everything goes directly into DestanationPath.
		/// </summary>
		public void ImportOptionsFromFile(string fileName, string SourcePath, string DestanationPath, bool deleteOld)
		{
			string oldPath = CurrentPath;
			ArrayList nodesOfImportedFile = new ArrayList();
			XmlDocument newXmlDoc = new XmlDocument();
			bool needInit = false;
			if (File.Exists(fileName))
			{
				try
				{
					newXmlDoc.Load(fileName);
				}
				catch
				{
					needInit = true;
				}
			}
			else
				needInit = true;

			if (!needInit)
			{
				XmlNode newRoot = newXmlDoc.DocumentElement;
				CurrentPath = DestanationPath;
				CreateListInfo("", newRoot, ref nodesOfImportedFile);
				foreach (NodeRecordInfo nDic in nodesOfImportedFile)
				{
					// Paths from CreateListInfo use Path.DirectorySeparatorChar, so SourcePath
					// must use the same separator to match.
					int sourcePathIndex = nDic.Path.IndexOf(SourcePath);
					if (SourcePath == "" || sourcePathIndex >= 0)
					{
						// The Substring keeps what follows SourcePath and its separator, which
						// assumes the recorded path starts with SourcePath.
						if (SourcePath != "")
							CurrentPath = DestanationPath + Path.DirectorySeparatorChar +
										  nDic.Path.Substring(SourcePath.Length + 1,
											  nDic.Path.Length - SourcePath.Length - 1);
						else
							CurrentPath = DestanationPath;
						string nodeName = nDic.Node.Attributes["name"].Value;
						XmlNode curNode = Search(nodeName, fRoot);
						if (deleteOld)
						{
							if (curNode != null)
							{
								fRoot.RemoveChild(curNode);
							}
							XmlDocument ownerDoc = fRoot.OwnerDocument;
							string type = nDic.Node.Attributes["type"].Value;

							if (ownerDoc != null)
							{
								XmlNode name = ownerDoc.CreateTextNode(nodeName);
								XmlNode tname = ownerDoc.CreateTextNode(type);
								XmlAttribute xaName = ownerDoc.CreateAttribute("name");
								XmlAttribute xatType = ownerDoc.CreateAttribute("type");
								xaName.AppendChild(name);
								xatType.AppendChild(tname);
								XmlNode newNode = ownerDoc.CreateElement("Option");
								XmlNode value = ownerDoc.CreateCDataSection(nDic.Node.InnerText);
								XmlNode valueNode = ownerDoc.CreateElement("value");
								valueNode.AppendChild(value);
								newNode.AppendChild(valueNode);
								// ReSharper disable once PossibleNullReferenceException
								if (newNode.Attributes != null)
								{
									newNode.Attributes.Append(xaName);
									newNode.Attributes.Append(xatType);
								}
								fRoot.AppendChild(newNode);
							}
						}
						else
						{
							if (curNode == null)
							{
								XmlDocument ownerDoc = fRoot.OwnerDocument;
								string type = nDic.Node.Attributes["type"].Value;

								if (ownerDoc != null)
								{
									XmlNode name = ownerDoc.CreateTextNode(nodeName);
									XmlNode tname = ownerDoc.CreateTextNode(type);
									XmlAttribute xaName = ownerDoc.CreateAttribute("name");
									XmlAttribute xatType = ownerDoc.CreateAttribute("type");
									xaName.AppendChild(name);
									xatType.AppendChild(tname);
									XmlNode newNode = ownerDoc.CreateElement("Option");
									XmlNode value = ownerDoc.CreateCDataSection(nDic.Node.InnerText);
									XmlNode valueNode = ownerDoc.CreateElement("value");
									valueNode.AppendChild(value);
									newNode.AppendChild(valueNode);
									// ReSharper disable once PossibleNullReferenceException
									if (newNode.Attributes != null)
									{
										newNode.Attributes.Append(xaName);
										newNode.Attributes.Append(xatType);
									}
									fRoot.AppendChild(newNode);
								}
							}
						}
					}
				}
			}
			CurrentPath = oldPath;
		}

		/// <summary>
		/// Defaults to replacing existing options of the same name.
		/// </summary>
		public void AddFromFile(string fileName)
		{
			AddFromFile(fileName, true);
		}

		/// <summary>
		/// Выводит список параметров, относящихся к текущему каталогу
		/// </summary>
		/// <returns>Возвращает список имён параметров.</returns>
		public ArrayList ListOptions()
		{
			// Lists only direct option children of the current folder; subfolders are not
			// included.
			return ListOptions(fRoot, false);
		}

		/// <summary>
		/// Выводит список папок, относящихся к текущему каталогу
		/// </summary>
		/// <returns>Возвращает список имён папок.</returns>
		public ArrayList ListFolders()
		{
			// Lists only direct folder children of the current folder.
			return ListOptions(fRoot, true);
		}

		/// <summary>
		/// Сохраняет опцию (или папку) dirName в файл fileName.
		/// </summary>
		/// <param name="dirName">Полный путь к опции.</param>
		/// <param name="fileName">Файл, в который сохраняется опция.</param>
		public void ExportOption(string dirName, string fileName)
		{
			// Splits dirName into its parent path and the option name. The destination file is
			// navigated to the parent path, and that folder's content is replaced by the option's
			// outer XML, so other entries at that path are removed. A leading Common segment is
			// kept and becomes a folder in the exported file.
			string oldPath = fCurrentPath;
			CurrentPath = dirName;
			if (!File.Exists(fileName))
			{
				XmlWriter wr = XmlWriter.Create(fileName, GetXmlWriterSettings);
				FormatNewDoc(wr);
				wr.Close();
			}
			XmlDocument newXmlDoc = new XmlDocument();
			newXmlDoc.Load(fileName);
			XmlNode newRoot = newXmlDoc.DocumentElement;
			// GetLastDirName uses platform separators, so for example A/B/Opt yields Opt with
			// parent A\B on Windows.
			string optionName = GetLastDirName(dirName, ref dirName);
			ChangePath(ref newRoot, dirName);
			CurrentPath = dirName;
			XmlNode optionNode = Search(optionName, fRoot);
			// Copies the whole element, including nested folders when dirName names a folder.
			newRoot.InnerXml = optionNode.OuterXml;
			newXmlDoc.Save(fileName);
			CurrentPath = oldPath;
		}

		/// <summary>
		/// Копирует опцию (или папку) dirName под именем copyName.
		/// </summary>
		/// <param name="dirName">Полный путь к опции.</param>
		/// <param name="copyName">Имя копии.</param>
		/// <param name="deleteOld">Заменять существующие опции.</param>
		public void CopyOption(string dirName, string copyName, bool deleteOld)
		{
			// Places a copy of the option or folder at dirName next to the original under
			// copyName. It builds a scratch document holding only that path, renames the copy,
			// flattens it into leaves, and merges them back here. For example, A/B/Opt copied as
			// Opt2 adds option Opt2 in A\B.
			string oldPath = fCurrentPath;
			bool needSave;
			XmlDocument copyDoc = new XmlDocument();
			// The scratch document has only an Options root, so its folder paths mirror the source
			// path.
			copyDoc.AppendChild(copyDoc.CreateNode(XmlNodeType.Element, "Options", null));
			XmlNode copyRoot = copyDoc.DocumentElement;
			string optionName = GetLastDirName(dirName, ref dirName);
			ChangePath(ref copyRoot, dirName);
			CurrentPath = dirName;
			XmlNode sourceNode = Search(optionName, fRoot);
			copyRoot.InnerXml = sourceNode.OuterXml;
			// Only the top copied element is renamed. Names inside a copied folder stay the same,
			// and their paths change through the renamed folder.
			copyRoot.FirstChild.Attributes["name"].Value = copyName;

			ArrayList nodesOfCopy = new ArrayList();
			// Leaf paths come out relative to the scratch root, so they include the original
			// parent folders and land beside the source.
			CreateListInfo("", copyDoc.DocumentElement, ref nodesOfCopy);
			foreach (NodeRecordInfo nDic in nodesOfCopy)
			{
				CurrentPath = nDic.Path;
				if (nDic.Node.Attributes != null)
				{
					string nodeName = nDic.Node.Attributes["name"].Value;
					XmlNode curNode = Search(nodeName, fRoot);
					if (deleteOld)
					{
						if (curNode != null)
						{
							fRoot.RemoveChild(curNode);
						}
						AppendOptionNode(nodeName, nDic.Node);
					}
					else
					{
						needSave = false;
						if (curNode != null)
						{
							if (
								nodeName == "ProgramVersion" || CurrentPath == "NeuroAudio\\TestsSetup\\TestsLeads"
								  || CurrentPath == "NeuroAudio\\TestsSetup\\TestsTemplates" || CurrentPath == "ProtocolPatterns")
							{
								fRoot.RemoveChild(curNode);
								needSave = true;
							}
						}
						if (curNode == null || needSave)
							AppendOptionNode(nodeName, nDic.Node);
					}
				}
			}
			CurrentPath = oldPath;
		}

		/// <summary>
		/// Appends a new Option element at the end of fRoot with the source node's type attribute
		/// and its InnerText as CDATA. This is the same shape Rec creates.
		/// </summary>
		private void AppendOptionNode(string nodeName, XmlNode sourceNode)
		{
			XmlDocument ownerDoc = fRoot.OwnerDocument;
			string type = sourceNode.Attributes["type"].Value;

			if (ownerDoc != null)
			{
				XmlNode name = ownerDoc.CreateTextNode(nodeName);
				XmlNode tname = ownerDoc.CreateTextNode(type);
				XmlAttribute xaName = ownerDoc.CreateAttribute("name");
				XmlAttribute xatType = ownerDoc.CreateAttribute("type");
				xaName.AppendChild(name);
				xatType.AppendChild(tname);
				XmlNode newNode = ownerDoc.CreateElement("Option");
				XmlNode value = ownerDoc.CreateCDataSection(sourceNode.InnerText);
				XmlNode valueNode = ownerDoc.CreateElement("value");
				valueNode.AppendChild(value);
				newNode.AppendChild(valueNode);
				if (newNode.Attributes != null)
				{
					newNode.Attributes.Append(xaName);
					newNode.Attributes.Append(xatType);
				}
				fRoot.AppendChild(newNode);
			}
		}

		/// <summary>
		/// Writes the in-memory user document, including unsaved changes, to the given path without
		/// touching backups.
		/// </summary>
		public void Export(string fileName)
		{
			fLoginConfDoc.Save(fileName);
		}

		/// <summary>
		/// Loads the user document and resets fRoot to its root. A missing file leaves the current
		/// document as it is. A load failure is logged and shown; then, if allowed,
		/// RestoreNSConfigFile is asked. Otherwise DefaultOptions.NSConfig is loaded when present,
		/// or an empty file is recreated, and the result is saved.
		/// </summary>
		public void Import(string fileName, bool showDialogToSelectBackupFile = true)
		{
			if (File.Exists(fileName))
			{
				try
				{
					fLoginConfDoc.Load(fileName);
					fRoot = fLoginConfDoc.DocumentElement;
				}
				catch (Exception ex)
				{
					string strMessage = string.Format(Properties.Resources.StrLoadDefault, fileName);
					Log.Error(strMessage, ex);
					NSMessageBox.Show(strMessage, Properties.Resources.StrError, MessageBoxButton.OK, MessageBoxImage.Hand);

					// A true result from the restore callback ends Import at once. fLoaded is not
					// set, VersionDepository is not read and no event is raised.
					if (showDialogToSelectBackupFile)
					{
						if (RestoreNSConfigFile != null && RestoreNSConfigFile())
						{
							// завершаем
							return;
						}
					}

					// The defaults file is only read here. Save(false) below writes its content to
					// the user's file name without moving the broken file to backup.
					if (File.Exists(depositoryFolder + Path.DirectorySeparatorChar + DefaultFileName))
						fileName = depositoryFolder + Path.DirectorySeparatorChar + DefaultFileName;
					else
						CreateDepFile(fileName);						

					fLoginConfDoc.Load(fileName);
					fRoot = fLoginConfDoc.DocumentElement;
					// Save(false) still writes the files but skips moving the previous ones into
					// the backup folder.
					Save(false);
				}
			}
			fLoaded = true;
			// Reading with an empty path leaves CurrentPath at the user document root after every
			// completed Import. A missing VersionDepository option keeps the current version.
			VersionDepository = (int)Read("", "VersionDepository", fVersionDepository);
			if (OnChangeConfig != null)
				OnChangeConfig(this, null);
		}

		/// <summary>
		/// On a parse failure, the common file is recreated empty. If a sibling with the NSBackup
		/// extension exists, that file is loaded instead. For example, Common.NSConfig falls back
		/// to Common.NSBackup.
		/// </summary>
		public void ImportToCommon(string fileName)
		{
			if (File.Exists(fileName))
			{
				try
				{
					fCommonDoc.Load(fileName);
				}
				catch (Exception ex)
				{
					string strMessage = string.Format(Properties.Resources.StrLoadDefault, fileName);
					Log.Error(strMessage, ex);
					NSMessageBox.Show(strMessage, Properties.Resources.StrError, MessageBoxButton.OK, MessageBoxImage.Hand);
					CreateDepFile(fileName);

					// Changes only the extension, so the fallback is looked for in the same folder
					// as the common file.
					if (File.Exists(Path.ChangeExtension(fileName, Depository.ExtensionBackupDepository)))
						fileName = Path.ChangeExtension(fileName, Depository.ExtensionBackupDepository);

					fCommonDoc.Load(fileName);

				}
			}
			fLoaded = true;
		}

		/// <summary>
		/// Scans depositoryFolder for NSConfig files, excluding the common and default files
		/// without regard to case. Without endsWithStr, a name is cut at its first dot, so
		/// user1.Default.NSConfig gives user1. Names are collected once each by exact comparison.
		/// </summary>
		public ArrayList GetListLogins(string endsWithStr = null)
		{
			DirectoryInfo di = new DirectoryInfo(depositoryFolder);
			var files = di.GetFiles("*." + ExtensionDepository);
			int l = files.Length;
			ArrayList login = new ArrayList();
			if (l > 0)
			{
				foreach (FileInfo fi in files)
				{
					// Compared in upper case so that common.nsconfig is also excluded.
					if (fi.Name.ToUpper() != CommonFileName.ToUpper() && fi.Name.ToUpper() != DefaultFileName.ToUpper())
					{
						string curname = fi.Name;
						string _dump = null;

						// With a suffix such as .NSConfig, the first occurrence is removed and
						// trailing dots are trimmed. user1.Default.NSConfig then gives
						// user1.Default, and names lacking the suffix are skipped.
						if (!string.IsNullOrWhiteSpace(endsWithStr))
						{
							if (curname.ToUpper().EndsWith(endsWithStr.ToUpper()))
							{
								var i = curname.ToUpper().IndexOf(endsWithStr.ToUpper());
								curname = curname.Remove(i, endsWithStr.Length);
								curname = curname.TrimEnd('.');
							}
							else
							{
								continue;
							}
						}
						else
							curname = GetFirstDirName(curname, ".", ref _dump);

						// ArrayList.IndexOf compares with Equals, so names that differ only in
						// case are both kept.
						if (login.IndexOf(curname) < 0)
						{
							login.Add(curname);
						}
					}
				}
			}
			return login;
		}

		/// <summary>
		/// Renames every file matching login.*.NSConfig, except those ending in .EM.NSConfig, by
		/// swapping the login prefix. For example, old.Default.NSConfig becomes
		/// new.Default.NSConfig. Login and Configuration are then set again so the renamed file is
		/// loaded.
		/// </summary>
		public void RenameUser(string newName)
		{
			var conf = fConfiguration;
			DirectoryInfo di = new DirectoryInfo(depositoryFolder);
			// GetFiles matches on the login followed by a dot, so another login that merely starts
			// with the same text is not renamed.
			var userConfigFiles =
				di.GetFiles(fLogin + ".*.NSConfig")?.Where(fi => !fi.Name.Contains(".EM.NSConfig")).ToList();
			if (userConfigFiles != null)
			{
				foreach (FileInfo tmpFile in userConfigFiles)
				{
					// Keeps everything after the old login, so the configuration part and
					// extension carry over.
					string destFile = depositoryFolder + Path.DirectorySeparatorChar + newName +
									  tmpFile.Name.Substring(fLogin.Length);
					string srcFile = depositoryFolder + Path.DirectorySeparatorChar + tmpFile.Name;
					File.Move(srcFile, destFile);
				}
			}
			// If newName differs from the old login only in case, neither setter sees a change,
			// and no reload happens.
			Login = newName;
			Configuration = conf;
		}

		/// <summary>
		/// Always Common.NSConfig. Both the folder constructor and folder-mode Save build the
		/// common path from it.
		/// </summary>
		public string CommonFileName
		{
			get { return "Common." + ExtensionDepository; }
		}

		// ReSharper disable once InconsistentNaming
		private static string nsConfigBackupSuffix = "{" + Guid.NewGuid() + "}";


		/// <summary>
		/// Backups live in an NSConfigBackup subfolder of depositoryFolder. Save creates it on
		/// demand.
		/// </summary>
		public string NSConfigBackupDir
		{
			get
			{
				return depositoryFolder + Path.DirectorySeparatorChar + "NSConfigBackup";
			}
		}

		public bool Loaded
		{
			get { return fLoaded; }
		}

		public XmlDocument CommonDoc
		{
			get { return fCommonDoc; }
		}

		public XmlDocument LoginConfDoc
		{
			get { return fLoginConfDoc; }
		}

		/// <summary>
		/// Compared case-insensitively. A change clears fLoaded and fConfiguration but does not
		/// load; setting Configuration afterwards does.
		/// </summary>
		public String Login
		{
			get { return fLogin; }
			set
			{
				// A null fLogin always counts as a change, so the first assignment always takes
				// effect.
				if (fLogin == null || fLogin.ToUpper() != value.ToUpper())
				{
					fLoaded = false;
					fLogin = value;
					fConfiguration = "";
				}
			}
		}

		/// <summary>
		/// Compared case-insensitively. A change loads the matching user file at once through Load.
		/// </summary>
		public String Configuration
		{
			get { return fConfiguration; }
			set
			{
				if (fConfiguration == null || fConfiguration.ToUpper() != value.ToUpper())
				{
					fLoaded = false;
					fConfiguration = value;
					Load();
				}
			}
		}

		/// <summary>
		/// Resolves the document from the first segment, then walks the rest, creating missing
		/// folders. If that document has no root element, fRoot becomes null and fCurrentPath keeps
		/// its old value, so later lookups throw.
		/// </summary>
		public String CurrentPath
		{
			get { return fCurrentPath; }
			set
			{
				// A copy is used because GetRootByPath strips a leading Common segment, while
				// fCurrentPath must keep the full value.
				String tmpPath = value;
				fRoot = GetRootByPath(ref tmpPath);
				if (fRoot != null)
				{
					fCurrentPath = value;
					ChangePath(ref fRoot, tmpPath);
				}
			}
		}

		/// <summary>
		/// Text appended as-is to CurrentPath by the Ex methods; empty disables them. With
		/// CurrentPath Screens, suffix _2 targets a sibling folder Screens_2, while suffix /x
		/// targets a subfolder x.
		/// </summary>
		public static string FolderSuffix = string.Empty;

		#region Статические функции.

		/// <summary>
		/// Takes a snapshot of a window's placement. A window without a DockPanel stores its form
		/// state and bounds. A docked window stores its pane rectangle, a neighbour's name and,
		/// where nested docking applies, a proportion and alignment. A null window returns null.
		/// </summary>
		public static DockContentState GetDockState(DockContent DContent)
		{
			DockContentState ContentState = null;
			if (DContent != null)
			{
				ContentState = new DockContentState();
				ContentState.AutoHidePortion = DContent.AutoHidePortion;
				ContentState.isFloat = DContent.IsFloat;
				ContentState.isHidden = DContent.IsHidden;
				ContentState.NameString = DContent.Name;
				ContentState.DockState = DContent.DockState;
				ContentState.VisibleDockState = DContent.VisibleState;

				// No DockPanel means the content is shown as an ordinary form, so ShowContent
				// restores it from form properties only.
				if (DContent.DockPanel == null)
				{
					ContentState.IsSimpleForm = true;
					ContentState.WindowState = DContent.WindowState;
					ContentState.StartPosition = DContent.StartPosition;
					ContentState.FormBorderStyle = DContent.FormBorderStyle;
					ContentState.TopMost = DContent.TopMost;
					ContentState.Bounds = new RectanglePos(DContent.Bounds);
				}
				else
				{
					if (DContent.Pane != null)
					{
						ContentState.RSize = new RectanglePos(DContent.Pane.DisplayRectangle);
					}

					// The first pane in the panel that holds exactly two contents supplies a name:
					// its first content's, or its second if the first is this window. The loop
					// below may override this name.
					foreach (var currpane in DContent.DockPanel.Panes)
					{

						if (currpane.Contents.Count == 2)
						{
							if (((DockContent)currpane.Contents[0]).Name != DContent.Name)
							{
								ContentState.BeforContentName = ((DockContent)currpane.Contents[0]).Name;
								break;
							}
							ContentState.BeforContentName = ((DockContent)currpane.Contents[1]).Name;
							break;
						}
					}

					{
						// Looks for nested docking where this window leads a pane or where its
						// pane precedes another. Panes whose previous pane is auto-hidden are
						// skipped.
						foreach (var currpane in DContent.DockPanel.Panes)
						{
							var prepane = currpane.NestedDockingStatus.PreviousPane;
							if (prepane != null)
							{
								if (prepane.DockState != DockState.DockBottomAutoHide
									&& prepane.DockState != DockState.DockLeftAutoHide
									&& prepane.DockState != DockState.DockTopAutoHide
									&& prepane.DockState != DockState.DockRightAutoHide)
								{
									// This window leads currpane. Its neighbour is the previous
									// pane's first content, and the proportion and alignment are
									// taken as they are.
									if (currpane.Contents[0] == DContent)
									{
										// ReSharper disable once PossibleNullReferenceException
										ContentState.BeforContentName = ((DockContent)prepane.Contents[0]).Name;
										ContentState.Proportion = currpane.NestedDockingStatus.Proportion;
										// ReSharper disable once PossibleNullReferenceException
										ContentState.Alignment = currpane.NestedDockingStatus.Alignment;
										break;
									}
									// This window leads the previous pane, so the relation is seen
									// from the other side. The proportion is complemented and the
									// alignment mirrored; for example, 0.3 with Left becomes 0.7
									// with Right.
									if (prepane.Contents[0] == DContent)
									{
										ContentState.BeforContentName = ((DockContent)currpane.Contents[0]).Name;
										// ReSharper disable once PossibleNullReferenceException
										ContentState.Proportion = 1 - currpane.NestedDockingStatus.Proportion;
										// ReSharper disable once PossibleNullReferenceException
										ContentState.Alignment = NegativeDockAlignment(prepane.NestedDockingStatus.Alignment);
										break;
									}
								}
							}
						}
					}

					if (DContent.IsFloat && DContent.FloatPane != null)
					{
						ContentState.RPos = new RectanglePos(DContent.FloatPane.FloatWindow.Bounds);
					}
				}

			}
			return ContentState;
		}

		/// <summary>
		/// Mirrors an alignment. Any value other than the four sides maps to Left.
		/// </summary>
		static DockAlignment NegativeDockAlignment(DockAlignment DA)
		{
			switch (DA)
			{
				case DockAlignment.Right:
					return DockAlignment.Left;
				case DockAlignment.Left:
					return DockAlignment.Right;
				case DockAlignment.Top:
					return DockAlignment.Bottom;
				case DockAlignment.Bottom:
					return DockAlignment.Top;
				default:
					return DockAlignment.Left;
			}
		}

		/// <summary>
		/// Restores a window from a snapshot made by GetDockState. A null snapshot does nothing,
		/// and any exception is swallowed.
		/// </summary>
		public static void ShowContent(DockContentState DState, DockContent DContent, DockPanel DPanel)
		{
			if (DState != null)
				try
				{
					if (DState.IsSimpleForm)
					{
						// Fills the screen at SecondMonitorNum, borderless, when more than one
						// screen exists. Show runs before the bounds are set.
						if (DState.UseSecondMonitor && Screen.AllScreens.Length > 1)
						{
							Screen curScreen = Screen.AllScreens[DState.SecondMonitorNum];
							DContent.WindowState = FormWindowState.Normal;
							DContent.StartPosition = FormStartPosition.CenterParent;
							DContent.FormBorderStyle = FormBorderStyle.None;
							DContent.TopMost = false;
							DContent.Show();
							DContent.Bounds = curScreen.Bounds;
						}
						else
						{
							if (DState.Bounds != null)
							{
								DContent.Bounds = DState.Bounds.Bounds;
								DContent.Left = DState.Bounds.X;
								DContent.Top = DState.Bounds.Y;
								DContent.Height = DState.Bounds.Height;
								DContent.Width = DState.Bounds.Width;
							}
							DContent.WindowState = DState.WindowState;
							DContent.StartPosition = DState.StartPosition;
							DContent.FormBorderStyle = DState.FormBorderStyle;
							DContent.TopMost = DState.TopMost;
							DContent.ShowInTaskbar = false;
							DContent.Show();
						}
					}
					else
					{
						// A docked snapshot needs a panel. The given one is attached when the
						// content has none.
						if (DContent.DockPanel == null)
						{
							DContent.DockPanel = DPanel;
						}
						// ReSharper disable once PossibleNullReferenceException
						DContent.AutoHidePortion = DState.AutoHidePortion;

						// Hidden windows get their remembered visible state so that a later show
						// restores the right dock position.
						if (DState.isHidden)
						{
							DContent.VisibleState = DState.VisibleDockState;
							if (DContent.DockState != DockState.Hidden)
							{
								DContent.Hide();
							}
						}
						else
						{
							if (DState.isFloat)
							{
								DContent.Show(DPanel, DState.RPos.Bounds);
							}
							else
							{
								// Docks beside the named content only when that content is in the
								// same dock state. A non-zero proportion splits its pane; zero
								// adds the window to the same pane next to it. Otherwise the plain
								// dock state is used.
								if (!string.IsNullOrEmpty(DState.BeforContentName))
								{
									int ind = 0;
									var DestCont = DPanel.GetContentByName(DState.BeforContentName, ref ind);
									// ReSharper disable once PossibleNullReferenceException
									if (DestCont != null && DestCont.DockHandler.DockState == DState.DockState)
									{
										// A proportion of 0 serves as the marker for no nested
										// split.
										if (DState.Proportion != 0)
											DContent.Show(DestCont.DockHandler.Pane, DState.Alignment, DState.Proportion);
										else
											DContent.Show(DestCont.DockHandler.Pane, DestCont);
									}
									else
									{
										DContent.Show(DPanel, DState.DockState);
									}
								}
								else
								{
									// With no neighbour, the form bounds come from the stored pane
									// rectangle before docking.
									DContent.DockHandler.Form.Bounds = DState.RSize.Bounds;
									DContent.Show(DPanel, DState.DockState);
								}
							}
						}
					}
				}
				catch (Exception)
				{ }			//Это окно не будет показано
		}
		#endregion Статические функции.

		/// <summary>
		///  ReadEx(String currentPath, String name, object defaultValue) Читает опции, которые сохранены в конфигурации, 
		/// </summary>
		/// <param name="currentPath"></param>
		/// <param name="name"></param>
		/// <param name="defaultValue"></param>
		/// <returns></returns>
		object DoReadEx(String currentPath, String name, object defaultValue)
		{
			// Leaves CurrentPath at currentPath afterwards, as the plain path-taking reads do.
			CurrentPath = currentPath;
			return DoReadEx(name, defaultValue);
		}

		public object ReadEx(String currentPath, String name, object defaultValue)
		{
			return DoReadEx(currentPath, name, defaultValue);
		}

		public T ReadExT<T>(String currentPath, String name, T defaultValue)
		{
			var res = DoReadEx(currentPath, name, defaultValue);
			return ConvertObject<T>(res);
		}


		/// <summary>
		/// With a suffix set, reads first from CurrentPath plus FolderSuffix and falls back to the
		/// plain path. The finally block restores the path even when the value is returned from
		/// inside the try. Switching paths creates the suffixed folder even on a plain read.
		/// </summary>
		object DoReadEx(string name, object defaultValue)
		{
			// An empty FolderSuffix makes this identical to DoRead.
			if (!string.IsNullOrEmpty(FolderSuffix))
			{
				var lastPath = CurrentPath;
				try
				{
					CurrentPath = lastPath + FolderSuffix;
					object value = null;
					// A false result, such as a missing option, falls through to the read at the
					// unsuffixed path.
					if (Search(name, defaultValue, ref value))
						return value;
				}
				finally
				{
					//Ретурн выходит из контекста
					CurrentPath = lastPath;
				}
			}
			// Reached when no suffix is set or the suffixed read found nothing. The caller's
			// default applies only if this read also fails.
			return DoRead(name, defaultValue);
		}

		public object ReadEx(string name, object defaultValue)
		{
			return DoReadEx(name, defaultValue);
		}

		public T ReadExT<T>(string name, T defaultValue)
		{
			var res = DoReadEx(name, defaultValue);
			return ConvertObject<T>(res);
		}

		/// <summary>
		///  WriteEx(String currentPath, String name, object option) Пишет опции, которые будет читать ReadEx
		/// </summary>
		/// <param name="currentPath"></param>
		/// <param name="name"></param>
		/// <param name="option"></param>
		public void WriteEx(String currentPath, String name, object option)
		{
			CurrentPath = currentPath;
			WriteEx(name, option);
		}

		/// <summary>
		/// With a suffix set, writes only into the suffixed folder, creating it if needed, and then
		/// restores the path. ReadEx will find the value there first.
		/// </summary>
		public void WriteEx(string name, object option)
		{
			if (!string.IsNullOrEmpty(FolderSuffix))
			{
				var lastPath = CurrentPath;
				try
				{
					CurrentPath = lastPath + FolderSuffix;
					Write(name, option);
				}
				finally
				{
					CurrentPath = lastPath;
				}
			}
			else
			{
				Write(name, option);
			}
		}

		public bool DeleteNodeEx(string name)
		{
			if (!string.IsNullOrEmpty(FolderSuffix))
			{
				var lastPath = CurrentPath;
				try
				{
					CurrentPath = lastPath + FolderSuffix;
					DeleteNode(name);
				}
				finally
				{
					CurrentPath = lastPath;
				}
			}
			return DeleteNode(name);
		}

		/// <summary>
		/// Выводит список параметров, относящихся к текущему каталогу
		/// </summary>
		/// <returns>Возвращает список имён параметров.</returns>
		public ArrayList ListOptionsEx()
		{
			// Before switching, checks for a child of the current folder named like the last
			// segment of the suffixed path. Only when that child exists does the listing use the
			// suffixed path; otherwise the plain folder is listed.
			if (!string.IsNullOrEmpty(FolderSuffix))
			{
				// Path.GetFileName takes the text after the last separator. For example, a suffix
				// /x gives x.
				var folderSuffixNodeName = Path.GetFileName(CurrentPath + FolderSuffix );
				var folderSuffixNode = Search(folderSuffixNodeName, fRoot);
				if (folderSuffixNode != null)
				{
					var lastPath = CurrentPath;
					try
					{
						CurrentPath = lastPath + FolderSuffix;
						return ListOptions();
					}
					finally
					{
						CurrentPath = lastPath;
					}
				}
			}
			return ListOptions();
		}

		/// <summary>
		/// Выводит список папок, относящихся к текущему каталогу
		/// </summary>
		/// <returns>Возвращает список имён папок.</returns>
		public ArrayList ListFoldersEx()
		{
			if (!string.IsNullOrEmpty(FolderSuffix))
			{
				var folderSuffixNodeName = Path.GetFileName(CurrentPath + FolderSuffix);
				var folderSuffixNode = Search(folderSuffixNodeName, fRoot);
				if (folderSuffixNode != null)
				{
					var lastPath = CurrentPath;
					try
					{
						CurrentPath = lastPath + FolderSuffix;
						return ListFolders();
					}
					finally
					{
						CurrentPath = lastPath;
					}
				}
			}
			return ListFolders();
		}

	}
}
