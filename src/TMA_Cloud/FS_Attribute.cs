/*
 * Holds the metadata of one cloud file or directory and converts it to and from XML attributes.
 * GetAttribs reads an element's "my_*" attributes into fields, and MakeAttrs writes the
 * non-default fields back as an attribute string. Equals compares two instances by that string.
 * Enum values become text through their names and are parsed back by searching static lookup
 * lists. Init_PairLists fills those lists, and it runs on the first parameterless construction;
 * until then every parse returns none. The other constructors copy fields from another instance,
 * from an XML string (through GetAttribs) or from a MyFileInfo.
 */
using System.Xml;
using System;
using System.Security;
using DebugStuff;
using FenvaTra;

namespace TMA_Cloud
{

	public class FS_Attribute
	{
		public string pathName;
		public Guid fileID;
		public Guid dirID;
		public DateTime modified;
		/// <summary>
		/// Backing store for the notify property; MakeAttrs writes it only when it is not
		/// eNotify.none.
		/// </summary>
		private eNotify __notify;

		public string owner;
		public uint owner_id;
		/// <summary>
		/// Written by MakeAttrs only when nonzero, so zero and "absent" read back the same.
		/// </summary>
		public int curPage;
		public eFSPermission permission;
		public eFSPermission perm_request;
		public string name;
		public string edited_by;
		public eFileLoc loc;
		public eFileType type;
		/// <summary>
		/// GetAttribs creates this when any of the four group attributes is present; MakeAttrs
		/// writes back only its id and dirName.
		/// </summary>
		public CloudML.MyGroup myGroup;
		/// <summary>
		/// Kept as one string; MakeAttrs escapes it on output, and GetAttribs stores it exactly as
		/// read.
		/// </summary>
		public string user_ids;

		public bool shared;
		public bool helpFlag;
		public string dirPathStr;


		public bool system;
		public bool version;
		// for version control
		public bool debug;

		/// <summary>
		/// Like the other flags, this is written only when true, so false is the value after
		/// reading any element that lacks it.
		/// </summary>
		public bool deleted;
		public bool corrupted;

		public bool isTempFile;
		public bool _bool;
		//general purpose boolean

		public FS_Attribute()
		{
			// Only this constructor triggers the one-time filling of the lookup lists; the copy
			// and MyFileInfo constructors do not.
			Init();
		}

		/// <summary>
		/// Copies each field one by one, so a field added to the class must be added here too or
		/// copies will lose it.
		/// </summary>
		public FS_Attribute(FS_Attribute attr)
		{
			modified = attr.modified;
			this.notify = attr.notify;

			this.owner = attr.owner;
			this.owner_id = attr.owner_id;

			this.curPage = attr.curPage;
			this.permission = attr.permission;
			this.perm_request = attr.perm_request;

			this.name = attr.name;
			this.fileID = attr.fileID;
			this.dirID = attr.dirID;

			this.pathName = attr.pathName;
			this.isTempFile = attr.isTempFile;
			this.edited_by = attr.edited_by;
			this.loc = attr.loc;
			this.type = attr.type;
			this.system = attr.system;
			this.version = attr.version;
			this.myGroup = attr.myGroup;
			this.user_ids = attr.user_ids;
			this.debug = attr.debug;
			this.deleted = attr.deleted;
			this.corrupted = attr.corrupted;
			this.shared = attr.shared;
			this.helpFlag = attr.helpFlag;
			this.dirPathStr = attr.dirPathStr;
			this._bool = attr._bool;

		}

		/// <summary>
		/// Parses into a temporary instance and copies from it. If the XML has no element, or
		/// GetAttribs fails and returns null, every field keeps its default.
		/// </summary>
		public FS_Attribute(string fileXml)
		{
			XmlElement E = CloudML.Get_XmlDocElement("", fileXml);
			if (E != null)
			{
				// GetAttribs builds its result with the parameterless constructor, so the lookup
				// lists are filled before any enum attribute is parsed.
				FS_Attribute attr = FS_Attribute.GetAttribs("", E);
				if (attr == null) return;

				modified = attr.modified;
				this.notify = attr.notify;

				this.owner = attr.owner;
				this.owner_id = attr.owner_id;

				this.curPage = attr.curPage;
				this.permission = attr.permission;
				this.perm_request = attr.perm_request;

				this.name = attr.name;
				this.fileID = attr.fileID;
				this.dirID = attr.dirID;

				this.pathName = attr.pathName;
				this.isTempFile = attr.isTempFile;

				this.edited_by = attr.edited_by;
				this.loc = attr.loc;
				this.type = attr.type;
				this.system = attr.system;
				this.version = attr.version;
				this.myGroup = attr.myGroup;
				this.user_ids = attr.user_ids;
				this.debug = attr.debug;

				this.deleted = attr.deleted;
				this.corrupted = attr.corrupted;

				this.shared = attr.shared;
				this.helpFlag = attr.helpFlag;
				this.dirPathStr = attr.dirPathStr;
				this._bool = attr._bool;
			}
		}

		/// <summary>
		/// perm_request and _bool have no source in MyFileInfo and stay at their defaults;
		/// isTempFile is taken from isMyDocsFile.
		/// </summary>
		public FS_Attribute(MyFileInfo fi)
		{
			modified = fi.Modified;
			this.notify = fi.Notification;

			this.owner = fi.Owner;
			this.owner_id = fi.Owner_id;
			this.curPage = fi.curPage;
			this.shared = fi.isShared;
			this.helpFlag = fi.isHelpFlag;
			this.dirPathStr = fi.dirPathStr;

			this.system = fi.isSystem;
			this.version = fi.isVersion;
			this.debug = fi.isDebug;
			this.deleted = fi.isDeleted;
			this.corrupted = fi.isCorrupted;

			this.isTempFile = fi.isMyDocsFile;
			this.permission = fi.Permission;

			this.name = fi.FileName;
			this.fileID = fi.FileID;
			this.dirID = fi.parent_DirID;

			this.pathName = fi.PathName;

			this.edited_by = fi.EditedBy;
			this.loc = fi.FileLoc;
			this.type = fi.FileType;

			this.myGroup = fi.myGroup;
			this.user_ids = fi.user_ids;
		}

		void Init()
		{
			// do_once is static, so only the first parameterless construction in the process fills
			// the lists.
			if (do_once)
			{
				Init_PairLists();
			}
			do_once = false;
		}

		/// <summary>
		/// Each constructor call below adds its object to the matching static list. Calling this
		/// again adds duplicates; lookups still return the first match. No none value is
		/// registered, so text "none" falls through to the fallback, which also returns none. An
		/// enum member missing here can be written by MakeAttrs but cannot be read back.
		/// </summary>
		public static void Init_PairLists()
		{
			new Notify(eNotify.mod);
			new Notify(eNotify.share);
			new Notify(eNotify.editby);
			new Notify(eNotify.helpflag);

			new Perms(eFSPermission.read_only);
			new Perms(eFSPermission.read_write);
			new Perms(eFSPermission.shared);

			new Locs(eFileLoc.cloud_my);
			
			new Locs(eFileLoc.cloud_only);
			new Locs(eFileLoc.local);

			new Types(eFileType.directory);
			new Types(eFileType.equation);
			new Types(eFileType.tutorial);
			new Types(eFileType.text);
			new Types(eFileType.bitmap);
		}

		/// <summary>
		/// The enum name is the text used in both directions; string.Format in MakeAttrs also
		/// writes the name, so written values match what these lookups compare against.
		/// </summary>
		public static string ToString(eNotify e)
		{
			return e.ToString();
		}
		public static string ToString(eFSPermission e)
		{
			return e.ToString();
		}
		public static string ToString(eFileLoc e)
		{
			return e.ToString();
		}
		public static string ToString(eFileType e)
		{
			return e.ToString();
		}

		/// <summary>
		/// Searches the list in order and compares the text exactly and case-sensitively. For
		/// example, "share" gives eNotify.share, while "Share" matches nothing: it raises the debug
		/// assert and yields none.
		/// </summary>
		public static eNotify To_eNotify(string arg)
		{
			foreach (Notify n in Notify_List)
			{
				if (ToString(n.myNot) == arg)
				{
					return n.myNot;
				}
			}
			MyDebug.DoAssert(false, 
				"REMOVE FOR PRODUCTION:    Must handle all eNotify here: " + arg, 
				"To_eNotify");
			return eNotify.none;
		}
		/// <summary>
		/// Same lookup over Perms_List; unmatched text asserts and yields none.
		/// </summary>
		public static eFSPermission To_eFSPermisions(string arg)
		{
			foreach (Perms n in Perms_List)
			{
				if (ToString(n.myPerm) == arg)
				{
					return n.myPerm;
				}
			}
			MyDebug.DoAssert(false, 
				"REMOVE FOR PRODUCTION:    Must handle all eFSPermission here: " + arg, 
				"To_eFSPermisions");
			return eFSPermission.none;
		}
		/// <summary>
		/// On no match this prints the message thirty times instead of asserting, then returns
		/// none.
		/// </summary>
		public static eFileLoc To_eFileLoc(string arg)
		{
			foreach (Locs n in Locs_List)
			{
				if (ToString(n.myLoc) == arg)
				{
					return n.myLoc;
				}
			}

			for (int i=30; i>0; i--)
			{
				MyDebug.DPrint(
					"REMOVE FOR PRODUCTION:    Must handle all eFileLoc enums here: " + arg,
					false, "To_eFileLoc");
			}
			return eFileLoc.none;
		}
		/// <summary>
		/// Same as To_eFileLoc but over Types_List.
		/// </summary>
		public static eFileType To_eFileType(string arg)
		{
			foreach (Types n in Types_List)
			{
				if (ToString(n.myType) == arg)
				{
					return n.myType;
				}
			}
			for (int i=30; i>0; i--)
			{
				MyDebug.DPrint(
					"REMOVE FOR PRODUCTION:    Must handle all eFileType enums here: " + arg,
					false, "To_eFileType");
			}
			return eFileType.none;
		}

		/// <summary>
		/// These names are shared by GetAttribs and MakeAttrs. Renaming one changes the XML format,
		/// and data written under the old name will no longer be read.
		/// </summary>
		public static string str_modified
		{
			get 
			{
				return "my_modified"; 
			}
		}
		public static string str_notify 
		{
			get 
			{
				return "my_notify"; 
			}
		}
		public static string str_owner 
		{
			get 
			{
				return "my_owner"; 
			}
		}
		public static string str_owner_id 
		{
			get 
			{
				return "my_owner_id"; 
			}
		}

		public static string str_cur_page 
		{
			get 
			{
				return "my_cur_page"; 
			}
		}
		public static string str_permission 
		{
			get 
			{
				return "my_permission"; 
			}
		}
		public static string str_perm_request
		{
			get 
			{
				return "my_perm_request"; 
			}
		}
		public static string str_name 
		{
			get 
			{
				return "my_file_name"; 
			}
		}
		public static string str_fileID 
		{
			get 
			{
				return "my_file_id"; 
			}
		}
		public static string str_pathName 
		{
			get 
			{
				return "my_path_name"; 
			}
		}
		public static string str_tempFile 
		{
			get 
			{
				return "my_temp_file"; 
			}
		}
		public static string str_dirID 
		{
			get 
			{
				return "my_dir_id"; 
			}
		}
		public static string str_edited_by 
		{
			get 
			{
				return "my_edited_by"; 
			}
		}
		public static string str_loc 
		{
			get 
			{
				return "my_loc"; 
			}
		}
		public static string str_type 
		{
			get 
			{
				return "my_type"; 
			}
		}
		public static string str_system 
		{
			get 
			{
				return "my_system"; 
			}
		}
		public static string str_version 
		{
			get 
			{
				return "my_version";
			}
		}
		public static string str_debug
		{
			get 
			{
				return "my_debug"; 
			}
		}

		public static string str_shared 
		{
			get 
			{
				return "my_shared"; 
			}
		}
		public static string str_helpFlag 
		{
			get 
			{
				return "my_helpFlag"; 
			}
		}
		public static string str_dirPathStr 
		{
			get 
			{
				return "my_dirPathStr"; 
			}
		}

		/// <summary>
		/// Read by GetAttribs only; MakeAttrs never writes this name.
		/// </summary>
		public static string str_group_can_edit 
		{
			get 
			{
				return "my_grp_can_edit"; 
			}
		}
		public static string str_user_ids 
		{
			get 
			{
				return "my_user_ids"; 
			}
		}

		public static string str_group_id 
		{
			get 
			{
				return "my_grp_id"; 
			}
		}
		public static string str_group_name 
		{
			get 
			{
				return "my_grp_name"; 
			}
		}
		/// <summary>
		/// Also read-only in practice: GetAttribs passes it to MyGroup, but MakeAttrs does not emit
		/// it.
		/// </summary>
		public static string str_group_owner 
		{
			get 
			{
				return "my_grp_owner"; 
			}
		}
		public static string str_deleted 
		{
			get
			{
				return "my_deleted"; 
			}
		}
		public static string str_corrupted 
		{
			get 
			{
				return "my_corrupted"; 
			}
		}
		public static string str__bool 
		{
			get 
			{
				return "my__bool"; 
			}
		}

		/// <summary>
		/// Returns attrib unchanged when N is null, its OuterXml is not valid, or no element can be
		/// built. Otherwise it fills attrib in place, or a new instance if none is given. An
		/// attribute that is absent or invalid leaves its field untouched, so a passed-in instance
		/// can be overlaid with a partial element.
		/// </summary>
		public static FS_Attribute GetAttribs(string indent, XmlNode N, 
			FS_Attribute attrib = null, bool debug_this = false)
		{
			if (N == null) return attrib;
			if (debug_this) MyDebug.DPrint(Global.sprintf("{0} {1}", indent, N.LocalName));
			try
			{
				if (APP.isValid(N.OuterXml) == false) return attrib;
				// Re-parses N's outer XML into its own element rather than reading N directly.
				XmlElement E = CloudML.Get_XmlDocElement(indent, N.OuterXml);
				if (E == null) return attrib;

				if (attrib == null) attrib = new FS_Attribute ();
				string modified = E.GetAttribute (str_modified);
				string notify = E.GetAttribute (str_notify);
				string owner = E.GetAttribute (str_owner);
				string owner_id = E.GetAttribute (str_owner_id);
				string curPage = E.GetAttribute (str_cur_page);
				string permission = E.GetAttribute (str_permission);
				string perm_request = E.GetAttribute (str_perm_request);
				string name = E.GetAttribute (str_name);
				string id = E.GetAttribute (str_fileID);
				string pathName = E.GetAttribute (str_pathName);
				string tempFile = E.GetAttribute (str_tempFile);
				string dirName = E.GetAttribute (str_dirID);
				string edited_by = E.GetAttribute (str_edited_by);
				string loc = E.GetAttribute (str_loc);
				string type = E.GetAttribute (str_type);
				string system = E.GetAttribute (str_system);
				string version = E.GetAttribute (str_version);
				string debug = E.GetAttribute (str_debug);
				string shared = E.GetAttribute (str_shared);
				string helpFlag = E.GetAttribute (str_helpFlag);
				string dirPathStr = E.GetAttribute (str_dirPathStr);

				string grp_id = E.GetAttribute (str_group_id);
				string grp_name = E.GetAttribute (str_group_name);
				string grp_owner = E.GetAttribute (str_group_owner);
				string grp_can_edit = E.GetAttribute (str_group_can_edit);
				string user_ids = E.GetAttribute (str_user_ids);

				string deleted = E.GetAttribute (str_deleted);
				string corrupted = E.GetAttribute (str_corrupted);
				string _bool = E.GetAttribute (str__bool);

				if (debug_this) MyDebug.DPrint(Global.sprintf("{0} id: '{1}'", indent, id));
				// MakeAttrs writes modified as a tick count, so the value is fed back into the
				// DateTime tick constructor. The readable "str" attribute written next to it is
				// not read here.
				if (APP.isValid (modified))
					attrib.modified = new DateTime (Convert.ToInt64 (modified));
				if (APP.isValid (notify))
					attrib.notify = To_eNotify (notify);
				if (APP.isValid (owner))
					attrib.owner = owner;
				if (APP.isValid (owner_id))
					attrib.owner_id = Convert.ToUInt32 (owner_id);

				if (APP.isValid (curPage))
					attrib.curPage = Convert.ToInt32 (curPage);
				if (APP.isValid (permission))
					attrib.permission = To_eFSPermisions (permission);
				if (APP.isValid (perm_request))
					attrib.perm_request = To_eFSPermisions (perm_request);

				if (APP.isValid (name))
					attrib.name = name;
				// A malformed GUID throws and is handled by the catch below, like the numeric and
				// boolean conversions.
				if (APP.isValid (id))
					attrib.fileID = new Guid (id);
				if (APP.isValid (pathName))
					attrib.pathName = pathName;
				// Convert.ToBoolean accepts "True"/"False" in any case, which matches how
				// MakeAttrs formats bools.
				if (APP.isValid (tempFile))
					attrib.isTempFile = Convert.ToBoolean (tempFile);
				if (APP.isValid (dirName))
					attrib.dirID = new Guid (dirName);

				if (APP.isValid (edited_by))
					attrib.edited_by = edited_by;
				if (APP.isValid (loc))
					attrib.loc = To_eFileLoc (loc);

				if (APP.isValid (type))
					attrib.type = To_eFileType (type);
				if (APP.isValid (system))
					attrib.system = Convert.ToBoolean (system);
				if (APP.isValid (version))
					attrib.version = Convert.ToBoolean (version);
				if (APP.isValid (debug))
					attrib.debug = Convert.ToBoolean (debug);
				if (APP.isValid (shared))
					attrib.shared = Convert.ToBoolean (shared);
				if (APP.isValid (helpFlag))
					attrib.helpFlag = Convert.ToBoolean (helpFlag);
				if (APP.isValid (dirPathStr))
					attrib.dirPathStr = dirPathStr;

				// Any one group attribute is enough to build a group; the missing parts default.
				// For example, only my_grp_id="5" gives MyGroup("", 5, "", false).
				if (APP.isValid(grp_name) || APP.isValid(grp_owner) || APP.isValid(grp_id) || APP.isValid(grp_can_edit))
				{
					string  _name=""; 
					string _ownr = "";
					uint    _ID=0; 
					bool    _edit=false;
					if (APP.isValid(grp_name))
						_name = grp_name;
					if (APP.isValid(grp_owner))
						_ownr = grp_owner;

					if (APP.isValid(grp_id))
						_ID = Convert.ToUInt32(grp_id);
					if (APP.isValid(grp_can_edit))
						_edit = Convert.ToBoolean(grp_can_edit);
					attrib.myGroup = new CloudML.MyGroup(_name, _ID, _ownr, _edit);
				}
				if (APP.isValid (user_ids))
					attrib.user_ids = user_ids;

				if (APP.isValid (deleted))
					attrib.deleted = Convert.ToBoolean (deleted);
				if (APP.isValid (corrupted))
					attrib.corrupted = Convert.ToBoolean (corrupted);
				if (APP.isValid (_bool))
					attrib._bool = Convert.ToBoolean (_bool);
			}
			catch (Exception e)
			{
				// After any conversion failure the method returns null. A passed-in attrib may
				// already hold the fields set before the failure.
				MyDebug.DPrint_Output(Global.sprintf("Error: e.Stack: ", e.StackTrace));
				Global.DumpException_no_Assert(e);
				return null;
			}
			return attrib;
		}

		public eNotify notify
		{
			get 
			{
				return this.__notify;
			}
			set
			{
				this.__notify = value;
			}
		}
		/// <summary>
		/// Returns 0 without a group, which is also the id MakeAttrs treats as "do not write".
		/// </summary>
		public uint group_id
		{
			get
			{
				if (this.myGroup != null) return this.myGroup.id;
				return 0;
			}
		}
		public string group_disp_name
		{
			get
			{
				if (this.myGroup != null) return this.myGroup.dirName;
				return "";
			}
		}
		public string group_owner
		{
			get
			{
				if (this.myGroup != null) return this.myGroup.owner;
				return "";
			}
		}
		/// <summary>
		/// Reports the file's own shared flag, not anything stored in myGroup.
		/// </summary>
		public bool group_shared
		{
			get
			{
				return this.shared;
			}
		}

		// attribute to xml
		public string MakeAttrs()
		{
			// The result is a run of attributes, each preceded by a space, to be placed inside an
			// element tag. Free-text values go through SecurityElement.Escape so quotes and angle
			// brackets cannot break the tag. For example, name a"b with deleted set gives:
			// my_file_name="a&quot;b" my_deleted="True"
			string attrs = "";
			if (APP.isValid(this.name))
				attrs += string.Format (" {0}=\"{1}\"", str_name, SecurityElement.Escape(this.name));
			if (this.deleted)
				attrs += string.Format (" {0}=\"{1}\"", str_deleted, this.deleted);
			if (this.corrupted)
				attrs += string.Format (" {0}=\"{1}\"", str_corrupted, this.corrupted);
			if (this._bool)
				attrs += string.Format (" {0}=\"{1}\"", str__bool, this._bool);

			// DateTime.MinValue marks the value as unset. Note that this entry adds an extra str
			// attribute and a trailing space, which also count toward the Equals comparison.
			if (this.modified != DateTime.MinValue)
				attrs += string.Format (" {0}=\"{1}\" str=\"{2}\" ", str_modified, this.modified.Ticks, MyClk.myFormatedTime_trace_secs(this.modified));
			if (this.notify != eNotify.none)
				attrs += string.Format (" {0}=\"{1}\"", str_notify, this.notify);
			if (APP.isValid(this.owner))
				attrs += string.Format (" {0}=\"{1}\"", str_owner, SecurityElement.Escape(this.owner));
			if (this.owner_id != 0)
				attrs += string.Format (" {0}=\"{1}\"", str_owner_id, this.owner_id);
			if (this.curPage != 0)
				attrs += string.Format (" {0}=\"{1}\"", str_cur_page, this.curPage);
			if (this.permission != eFSPermission.none)
				attrs += string.Format (" {0}=\"{1}\"", str_permission, this.permission);
			if (this.perm_request != eFSPermission.none)
				attrs += string.Format (" {0}=\"{1}\"", str_perm_request, this.perm_request);
			if (APP.isValid(edited_by))
				attrs += string.Format (" {0}=\"{1}\"", str_edited_by, SecurityElement.Escape(this.edited_by));
			if (loc != eFileLoc.none)
				attrs += string.Format (" {0}=\"{1}\"", str_loc, this.loc);
			if (this.type != eFileType.none)
				attrs += string.Format (" {0}=\"{1}\"", str_type, this.type);
			if (this.system)
				attrs += string.Format (" {0}=\"{1}\"", str_system, this.system);
			if (APP.isValid(this.user_ids))
				attrs += string.Format (" {0}=\"{1}\"", str_user_ids, SecurityElement.Escape(this.user_ids));
			if (this.version)
				attrs += string.Format (" {0}=\"{1}\"", str_version, this.version);
			if (this.debug)
				attrs += string.Format (" {0}=\"{1}\"", str_debug, this.debug);
			// Only the group's id and display name are written; its owner and edit flag do not
			// survive a write-then-read.
			if (myGroup != null)
			{
				if (this.myGroup.id != 0)
					attrs += string.Format (" {0}=\"{1}\"", str_group_id, this.myGroup.id);
				if (APP.isValid(this.myGroup.dirName))
					attrs += string.Format (" {0}=\"{1}\"", str_group_name, SecurityElement.Escape(this.myGroup.dirName));
			}
			if (this.shared)
				attrs += string.Format (" {0}=\"{1}\"", str_shared, this.shared);
			if (this.helpFlag)
				attrs += string.Format (" {0}=\"{1}\"", str_helpFlag, this.helpFlag);
			if (APP.isValid(this.dirPathStr))
				attrs += string.Format (" {0}=\"{1}\"", str_dirPathStr, SecurityElement.Escape(this.dirPathStr));
			// Guid.Empty is skipped here, and GetAttribs leaves the field empty when the attribute
			// is absent, so unset IDs stay unset through a write-then-read.
			if (this.fileID != Guid.Empty) 
				attrs += string.Format(" {0}=\"{1}\"", str_fileID, this.fileID);
			if (this.dirID != Guid.Empty) 
				attrs += string.Format(" {0}=\"{1}\"", str_dirID, this.dirID);
			if (APP.isValid(this.pathName)) 
				attrs += string.Format(" {0}=\"{1}\"", str_pathName, SecurityElement.Escape(this.pathName));
			if (this.isTempFile) 
				attrs += string.Format(" {0}=\"{1}\"", str_tempFile, this.isTempFile);
			return attrs;
		}
		/// <summary>
		/// Gives the attribute string, not a readable summary, so it can be placed directly inside
		/// a tag.
		/// </summary>
		public String ToString()
		{
			return this.MakeAttrs();
		}
		/// <summary>
		/// Two instances are equal when their attribute strings match. The write order is fixed, so
		/// equal field values give equal strings. Fields that MakeAttrs skips, such as the group
		/// owner and edit flag, do not affect the result.
		/// </summary>
		public Boolean Equals(Object obj)
		{
			FS_Attribute fsattr = (FS_Attribute)obj;
			bool flag = false;
			flag = this.MakeAttrs().Equals(fsattr.MakeAttrs());
			return flag;
		}
		/// <summary>
		/// Cleared after the first parameterless construction; it guards Init only, not direct
		/// calls to Init_PairLists.
		/// </summary>
		static bool do_once = true;
		/// <summary>
		/// Filled only by the constructors of the nested classes below and searched by the To_e*
		/// methods.
		/// </summary>
		public static MyArrayList<Notify> Notify_List = 
			new MyArrayList<Notify>();
		public static MyArrayList<Perms> Perms_List = 
			new MyArrayList<Perms>();
		public static MyArrayList<Locs> Locs_List = 
			new MyArrayList<Locs>();
		public static MyArrayList<Types> Types_List = 
			new MyArrayList<Types>();
		/// <summary>
		/// Constructing one registers it in Notify_List; the object is not kept anywhere else.
		/// </summary>
		public class Notify
		{
			public eNotify myNot;

			public Notify(eNotify x)
			{
				this.myNot = x;
				FS_Attribute.Notify_List.Add(this);
			}
		}
		/// <summary>
		/// Registers itself in Perms_List so To_eFSPermisions can match its name.
		/// </summary>
		public class Perms
		{
			public eFSPermission myPerm;

			public Perms(eFSPermission x)
			{
				myPerm = x;
				FS_Attribute.Perms_List.Add(this);
			}
		}
		/// <summary>
		/// Registers itself in Locs_List for To_eFileLoc.
		/// </summary>
		public class Locs
		{
			public eFileLoc myLoc;

			public Locs(eFileLoc x)
			{
				myLoc = x;
				FS_Attribute.Locs_List.Add(this);
			}
		}
		/// <summary>
		/// Registers itself in Types_List for To_eFileType.
		/// </summary>
		public class Types
		{
			public eFileType myType;

			public Types(eFileType x)
			{
				myType = x;
				FS_Attribute.Types_List.Add(this);
			}
		}
	}
}
