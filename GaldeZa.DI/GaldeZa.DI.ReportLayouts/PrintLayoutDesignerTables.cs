/*
 * Stores report layouts and their related rows through TableAdapter subclasses, one class per
 * table. ReportLayout is the header row. Its form-ID lines, its variables and its binary layout
 * file sit in separate tables, and each is tied to the header by the header's ID. Handlers wired
 * in the ReportLayout constructor stamp the audit fields before an add or update. After an add or
 * update they save the lines and the file, and after a remove they delete the file and mark every
 * stored line as deleted. ReportLayoutFormID saves its own ReportLayoutFormIDField lines in the
 * same way. ReportLayoutAccess decides per-user access, and ReportLayoutMenu links layouts to menu
 * items.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.IO;
using Obberel.DI;
using TaxOne.Tipos;
using TaxOne.Servicos.SincronizadoresTax;
using GaldeZa.Dominio.Tabelas_de_Sistema.Relatorios;

namespace GaldeZa.DI.ReportLayouts
{
    /// <summary>
    /// Header row of the ReportLayout table. Each instance holds one row's values in its
    /// TableAdapterField members. It also carries in-memory line lists and an optional file stream,
    /// and neither is stored in this table.
    /// </summary>
    [Serializable()]
    public class ReportLayout : TableAdapter
    {
        /// <summary>
        /// These strings are the database column names given to each TableAdapterField.
        /// GetReportAccess-style lookups by name depend on them matching the schema exactly.
        /// </summary>
        public struct  FieldsName
        {
            public const string ID = "ID";
            public const string GUIDTag = "GUIDTag";
            public const string Father = "Father";
            public const string Manager = "Manager";
            public const string Name = "Name";
            public const string Comments = "Comments";
            public const string Locked = "Locked";
            public const string Folder = "Folder";
            public const string CustomTag = "CustomTag";
            public const string CreateDate = "CreateDate";
            public const string CreateBy = "CreateBy";
            public const string ModifyDate = "ModifyDate";
            public const string ModifyBy = "ModifyBy";
            public const string DataBaseObject = "DataBaseObject";
            public const string ADOQueryObject = "ADOQueryObject";
            public const string Export = "Export";
            public const string ExportType = "ExportType";
            public const string ExportPath = "ExportPath";
            public const string Public = "Public";

        };

        /// <summary>
        /// Portuguese captions, passed as the second constructor argument of the matching field
        /// next to its column name.
        /// </summary>
        public struct FieldsDescription
        {
            public const string ID = "Código";
            public const string GUIDTag = "GUID";
            public const string Father = "Pai";
            public const string Manager = "Gerenciador";
            public const string Name = "Nome";
            public const string Comments = "Observações";
            public const string Locked = "Bloqueado";
            public const string Folder = "Pasta";
            public const string CustomTag = "Tag";
            public const string CreateDate = "Data de Criação";
            public const string CreateBy = "Criado Por";
            public const string ModifyDate = "Data de Modificação";
            public const string ModifyBy = "Modificado Por";
            public const string DataBaseObject = "DataBase Object";
            public const string ADOQueryObject = "ADOQuery Object";
            public const string Export = "Exportar";
            public const string ExportType = "Tipo de Exportação";
            public const string ExportPath = "Caminho da Exportação";
            public const string Public = "Público";
        };

        /// <summary>
        /// Table name handed to the base constructor.
        /// </summary>
        public struct Definition
        {
            public static string TableName = "ReportLayout";
        }

        /// <summary>
        /// Backing store for DefaultQuery. It is a plain field rather than a TableAdapterField, so
        /// loading or saving a row never touches it.
        /// </summary>
        string m_DefaultQuery;

        /// <summary>
        /// The key of the header row. Child rows in ReportLayoutFormID, ReportLayoutVariable,
        /// ReportLayoutFile and ReportLayoutAccess refer to this value.
        /// </summary>
        TableAdapterField m_ID = new TableAdapterField(
            FieldsName.ID, 
            FieldsDescription.ID, 
            DbType.Int32, 
            0, null, true, true);

        /// <summary>
        /// The GUID is kept as text of up to 200 characters. The GUIDTag property converts it to
        /// and from Guid.
        /// </summary>
        TableAdapterField m_GUIDTag = new TableAdapterField(
            FieldsName.GUIDTag,
            FieldsDescription.GUIDTag,
            200);

        /// <summary>
        /// Holds the ID of the parent layout, which forms a tree of folders and reports.
        /// GetByFather, GetReportCount and the before-remove check all filter on this column.
        /// </summary>
        TableAdapterField m_Father = new TableAdapterField(FieldsName.Father, 
                                                            FieldsDescription.Father, 
                                                            DbType.Int32);

        /// <summary>
        /// Stored as a plain Int32 and exposed as eManager by a cast.
        /// </summary>
        TableAdapterField m_Manager = new TableAdapterField(FieldsName.Manager, 
                                                            FieldsDescription.Manager, 
                                                            DbType.Int32);

        TableAdapterField m_Name = new TableAdapterField(FieldsName.Name, 
                                                            FieldsDescription.Name, 
                                                            100);

        TableAdapterField m_Comments = new TableAdapterField(FieldsName.Comments,
                                                            FieldsDescription.Comments,
                                                            255);

        TableAdapterField m_Locked = new TableAdapterField(FieldsName.Locked,
                                                            FieldsDescription.Locked,
                                                            DbType.Boolean);

        /// <summary>
        /// Separates folder nodes from reports. After an add, only non-folders get a
        /// ReportLayoutFile row, and GetReportCount counts only rows where this is false.
        /// </summary>
        TableAdapterField m_Folder = new TableAdapterField(FieldsName.Folder,
                                                            FieldsDescription.Folder,
                                                            DbType.Boolean);

        /// <summary>
        /// Short text of up to 20 characters, searched by GetByTag.
        /// </summary>
        TableAdapterField m_CustomTag = new TableAdapterField(FieldsName.CustomTag,
                                                            FieldsDescription.CustomTag,
                                                            20);

        /// <summary>
        /// The create and modify columns are filled by the before-add and before-update handlers.
        /// Any value a caller assigns to them is overwritten when the row is saved.
        /// </summary>
        TableAdapterField m_CreateDate = new TableAdapterField(FieldsName.CreateDate,
                                                            FieldsDescription.CreateDate,
                                                            DbType.DateTime);

        TableAdapterField m_CreateBy = new TableAdapterField(FieldsName.CreateBy,
                                                            FieldsDescription.CreateBy,
                                                            100);

        TableAdapterField m_ModifyDate = new TableAdapterField(FieldsName.ModifyDate,
                                                            FieldsDescription.ModifyDate,
                                                            DbType.DateTime);

        TableAdapterField m_ModifyBy = new TableAdapterField(FieldsName.ModifyBy,
                                                            FieldsDescription.ModifyBy,
                                                            100);

        TableAdapterField m_DataBaseObejct = new TableAdapterField(FieldsName.DataBaseObject,
                                                            FieldsDescription.DataBaseObject,
                                                            100);

        TableAdapterField m_ADOQueryObject = new TableAdapterField(FieldsName.ADOQueryObject,
                                                            FieldsDescription.ADOQueryObject,
                                                            100);
        TableAdapterField m_Export = new TableAdapterField(FieldsName.Export,
                                                            FieldsDescription.Export,
                                                            DbType.Boolean);
        TableAdapterField m_ExportType = new TableAdapterField(FieldsName.ExportType,
                                                            FieldsDescription.ExportType,
                                                            DbType.Int32);
        TableAdapterField m_ExportPath = new TableAdapterField(FieldsName.ExportPath,
                                                            FieldsDescription.ExportPath,
                                                            100);

        /// <summary>
        /// When true, UserHasAccess grants every request for this layout without looking at
        /// ReportLayoutAccess rows.
        /// </summary>
        TableAdapterField m_Public = new TableAdapterField(FieldsName.Public,
                                                            FieldsDescription.Public,
                                                            DbType.Boolean);

        /// <summary>
        /// Wires the six lifecycle handlers and starts both line lists empty. SaveLines therefore
        /// always has lists to walk, even if FillLines was never called.
        /// </summary>
        public ReportLayout()
            : base(Definition.TableName, false)
        {
            OnAfterAdd += new TableAdapterEventHandler(ReportLayout_OnAfterAdd);
            OnAfterUpdate += new TableAdapterEventHandler(ReportLayout_OnAfterUpdate);
            OnAfterRemove += new TableAdapterEventHandler(ReportLayout_OnAfterRemove);
            OnBeforeRemove += new TableAdapterEventHandler(ReportLayout_OnBeforeRemove);
            OnBeforeUpdate += new TableAdapterEventHandler(ReportLayout_OnBeforeUpdate);
            OnBeforeAdd += new TableAdapterEventHandler(ReportLayout_OnBeforeAdd);
            FormIDs = new List<ReportLayoutFormID>();
            Variables = new List<ReportLayoutVariable>();

        }

        /// <summary>
        /// Both pairs of audit fields are filled before insertion. They use the user name from the
        /// shared connection and the local clock, so a new row starts with matching creator and
        /// modifier.
        /// </summary>
        void ReportLayout_OnBeforeAdd(object sender, TableAdapterEventArgs e)
        {
            CreateBy = Obberel.DI.Connection.Instance.ConnectionParameter.UserName;
            CreateDate = DateTime.Now;
            ModifyBy = Obberel.DI.Connection.Instance.ConnectionParameter.UserName;
            ModifyDate = DateTime.Now;
        }

        /// <summary>
        /// Only the modify pair changes on update; the creation values stay as they were loaded.
        /// </summary>
        void ReportLayout_OnBeforeUpdate(object sender, TableAdapterEventArgs e)
        {
            ModifyBy = Obberel.DI.Connection.Instance.ConnectionParameter.UserName;
            ModifyDate = DateTime.Now;
        }

        /// <summary>
        /// Runs after the header row is written, then persists the in-memory FormIDs, Variables and
        /// ReportFile along with it.
        /// </summary>
        void ReportLayout_OnAfterUpdate(object Sender, TableAdapterEventArgs e)
        {
            SaveLines();
        }

        /// <summary>
        /// GetByFather with false returns folders and reports alike, so any child at all blocks the
        /// removal. Example: folder 5 has one report with Father 5, the list count is 1, and this
        /// throws with a message saying related items exist.
        /// </summary>
        void ReportLayout_OnBeforeRemove(object Sender, TableAdapterEventArgs e)
        {
            List<ReportLayout> list = GetByFather(ID, false);
            if (list.Count > 0)
                throw new Exception("Este registro não pode ser excluído. Existem itens relacionados com o mesmo.");
        }


        /// <summary>
        /// Runs after the header row is gone. The file row is fetched by ID and removed.
        /// </summary>
        void ReportLayout_OnAfterRemove(object Sender, TableAdapterEventArgs e)
        {
            ReportLayoutFile layoutFile = DBTaxOne.GetByKey<ReportLayoutFile>(ID, "Relatorio");
            layoutFile.Remove();
            
            // FillLines reloads both lists from the database and replaces whatever was in memory.
            // As a result, every stored line, not only those the caller held, is marked Deleted,
            // and SaveLines then writes those deletions.
            FillLines();
            FormIDs.SetState(Obberel.DI.eState.Deleted);
            Variables.SetState(Obberel.DI.eState.Deleted);
            SaveLines();
        }

        /// <summary>
        /// Folders get no file row. A report gets an empty ReportLayoutFile row that shares its ID.
        /// </summary>
        void ReportLayout_OnAfterAdd(object Sender, TableAdapterEventArgs e)
        {
            // Cria registro do relatorio
            if(!Folder)
            {
                ReportLayoutFile layoutFile = DBTaxOne.CreateObject<ReportLayoutFile>();
                layoutFile.ID = ID;
                layoutFile.Add();
            }

            // Because the file row was added just above, SaveFile finds it (ID not 0) and takes
            // its Update branch when ReportFile is set.
            SaveLines();
        }        

        #region Properties

        public int ID
        {
            get { return m_ID.GetInt32(); }
            set { m_ID.Value = value; }
        }

        /// <summary>
        /// A null column reads as Guid.Empty. Otherwise the stored text is parsed, so text that
        /// isn't a GUID makes the Guid constructor throw FormatException. The setter stores
        /// Guid.ToString(), the hyphenated 36-character form.
        /// </summary>
        public Guid GUIDTag
        {
            get { return new Guid((m_GUIDTag.Value ?? Guid.Empty).ToString()); }
            set { m_GUIDTag.Value = value.ToString(); }
        }

        public int Father
        {
            get { return m_Father.GetInt32(); }
            set { m_Father.Value = value; }
        }

        public bool Folder
        {
            get { return m_Folder.GetBool(); }
            set { m_Folder.Value = value; }
        }

        /// <summary>
        /// The stored int is cast to eManager. A number with no matching enum member still casts
        /// without error.
        /// </summary>
        public eManager Manager
        {
            get { return (eManager)m_Manager.GetInt32(); }
            set { m_Manager.Value = (Int32)value; }
        }

        public string Name
        {
            get { return m_Name.GetString(); }
            set { m_Name.Value = value; }
        }

        public string Comments
        {
            get { return m_Comments.GetString(); }
            set { m_Comments.Value = value; }
        }

        public Boolean Locked
        {
            get { return m_Locked.GetBool(); }
            set { m_Locked.Value = value; }
        }

        public string CustomTag
        {
            get { return m_CustomTag.GetString(); }
            set { m_CustomTag.Value = value; }
        }

        public DateTime CreateDate
        {
            get { return m_CreateDate.GetDateTime(); }
            set { m_CreateDate.Value = value; }
        }

        public string CreateBy
        {
            get { return m_CreateBy.GetString(); }
            set { m_CreateBy.Value = value; }
        }

        public DateTime ModifyDate
        {
            get { return m_ModifyDate.GetDateTime(); }
            set { m_ModifyDate.Value = value; }
        }

        public string ModifyBy
        {
            get { return m_ModifyBy.GetString(); }
            set { m_ModifyBy.Value = value; }
        }

        public string DataBaseObject
        {
            get { return m_DataBaseObejct.GetString(); }
            set { m_DataBaseObejct.Value = value; }
        }

        public string ADOQueryObject
        {
            get { return m_ADOQueryObject.GetString(); }
            set { m_ADOQueryObject.Value = value; }
        }

        public bool Export
        {
            get { return m_Export.GetBool(); }
            set { m_Export.Value = value; }
        }

        public eReportExportType ExportType
        {
            get { return (eReportExportType)m_ExportType.GetInt32(); }
            set { m_ExportType.Value = Convert.ToInt16(value); }
        }

        public string ExportPath
        {
            get { return m_ExportPath.GetString(); }
            set { m_ExportPath.Value = value; }
        }

        public bool Public
        {
            get { return m_Public.GetBool(); }
            set { m_Public.Value = value; }
        }

        /// <summary>
        /// Exists only in memory; see m_DefaultQuery.
        /// </summary>
        public string DefaultQuery
        {
            get { return m_DefaultQuery; }
            set { m_DefaultQuery = value; }
        }

        #endregion

        #region "GetBy"

        /// <summary>
        /// Hides the base member of this signature. It sets ID first, because the parameterless
        /// GetByKey loads the row matching the current key values.
        /// </summary>
        public new bool GetByKey(int pID)
        {
            ID = pID;
            return GetByKey();
        }

        /// <summary>
        /// Searches for the GUID in its ToString form, then reloads through GetByKey(int) using the
        /// ID column of the first row. When several rows share the GUID, only the first is used.
        /// With no rows it returns false and loads nothing.
        /// </summary>
        public bool GetByGUIDTag(Guid pGuiD)
        {
            var query = new TableQuery(this);
            query.Where.Add(new QueryParam(m_GUIDTag, pGuiD.ToString()));

            var result = GetData(query);
            
            return result.Rows.Count > 0 && GetByKey(result.Rows[0]["ID"].To<int>());
        }

        /// <summary>
        /// Returns the direct children of pFather. When pOnlyFolder is true, a second condition on
        /// Folder = true is added, so reports are left out. Only one level is returned, not the
        /// whole subtree.
        /// </summary>
        public List<ReportLayout> GetByFather(int pFather, bool pOnlyFolder)
        {
            var query = new TableQuery(this);
            var qParam = new QueryParam(m_Father, pFather);

            query.Where.Add(qParam);

            if (pOnlyFolder)
                query.Where.Add(new QueryParam(m_Folder, true));

            return FillCollection<ReportLayout>(query);
        }

        /// <summary>
        /// Counts the non-folder children of pFather. It fetches all matching rows and counts them
        /// in memory rather than running a count query.
        /// </summary>
        public int GetReportCount(int pFather)
        {
            var query = new TableQuery(this);
            query.Where.Add(new QueryParam(m_Father, pFather));
            query.Where.Add(new QueryParam(m_Folder, false));

            return GetData(query).Rows.Count;
        }

        /// <summary>
        /// Returns every layout whose CustomTag equals pCustomTag; the tag is not unique.
        /// </summary>
        public List<ReportLayout> GetByTag(string pCustomTag)
        {
            var query = new TableQuery(this);
            var qParam = new QueryParam(m_CustomTag, pCustomTag);

            query.Where.Add(qParam);

            return FillCollection<ReportLayout>(query);

        }

        #endregion

        #region Lines

        /// <summary>
        /// Form-ID lines of this layout. They stay empty until FillLines runs, and SaveLines writes
        /// whatever they hold.
        /// </summary>
        public List<ReportLayoutFormID> FormIDs { get; set; }

        public List<ReportLayoutVariable> Variables { get; set; }

        /// <summary>
        /// Replaces both lists with the stored rows for the current ID, so ID must be set first.
        /// Each form ID also loads its own field lines, which gives a two-level tree; variables
        /// have no nested lines.
        /// </summary>
        public void FillLines()
        {
            // Form ID's
            var reportLayoutFormId = DBTaxOne.CreateObject<ReportLayoutFormID>();
            FormIDs = reportLayoutFormId.GetByReport(ID);

            foreach(var item in FormIDs)
            {
                item.FillLines();
            }

            var reportLayoutVar = DBTaxOne.CreateObject<ReportLayoutVariable>();
            Variables = reportLayoutVar.GetByReport(ID);
        }

        /// <summary>
        /// Order: form IDs first (their own add/update handlers then save their field lines), then
        /// variables, then the layout file.
        /// </summary>
        public void SaveLines()
        {
            SaveLinesFormID();
            SaveLinesVariable();
            SaveFile();
        }

        /// <summary>
        /// Stamps the header's ID into every line before the save. Lines built in memory for a new
        /// layout therefore pick up the key the header has after its add.
        /// </summary>
        void SaveLinesFormID()
        {
            FormIDs.ForEach(c =>
                                {
                                    c.ReportLayout = ID;
                                });

            DBTaxOne.SaveLines(FormIDs);
        }

        /// <summary>
        /// Same as SaveLinesFormID, for the variable lines.
        /// </summary>
        void SaveLinesVariable()
        {
            Variables.ForEach(c =>
            {
                c.ReportLayout = ID;
            });

            DBTaxOne.SaveLines(Variables);
        }

        #endregion

        #region File

        /// <summary>
        /// Holds the layout bytes to save or the bytes just loaded. Null means no file change, and
        /// SaveFile then does nothing.
        /// </summary>
        public MemoryStream ReportFile { get; set; }

        /// <summary>
        /// Writes ReportFile to the file row keyed by this ID. A lookup that comes back with ID 0
        /// is treated as not found, so a new row is added with this ID. Otherwise the existing
        /// row's Layout is replaced and updated.
        /// </summary>
        public void SaveFile()
        {
            if (ReportFile == null) { return; }

            ReportLayoutFile reportLayoutFile = DBTaxOne.GetByKey<ReportLayoutFile>(ID);
            if (reportLayoutFile.ID == 0)
            {
                reportLayoutFile.ID = ID;
                reportLayoutFile.Layout = ReportFile;

                reportLayoutFile.Add();
            }
            else
            {
                reportLayoutFile.Layout = ReportFile;
                reportLayoutFile.Update();
            }
        }

        /// <summary>
        /// Returns false and leaves ReportFile untouched when no file row exists (ID 0). Otherwise
        /// it sets ReportFile to a new stream over the stored bytes.
        /// </summary>
        public bool LoadFile()
        {
            var reportLayoutFile = DBTaxOne.GetByKey<ReportLayoutFile>(ID);
            if (reportLayoutFile.ID == 0) { return false; }

            ReportFile = reportLayoutFile.Layout;
            return true;
        }

        #endregion
    }

    /// <summary>
    /// One row per layout, company database and user name, recording the privilege level that user
    /// has on that layout.
    /// </summary>
    [Serializable()]
    public class ReportLayoutAccess : TableAdapter
    {
        public struct FieldsName
        {
            public const string ID = "ID";
            public const string ReportLayoutId = "ReportLayoutId";
            public const string CompanyDb = "CompanyDb";
            public const string UserName = "UserName";
            public const string PrivilegeId = "PrivilegeId";
        };

        public struct FieldsDescription
        {
            public const string ID = "ID";
            public const string ReportLayoutId = "Id do Relatório";
            public const string CompanyDb = "Empresa";
            public const string UserName = "Usuário";
            public const string PrivilegeId = "Tipo de Acesso";

        };

        TableAdapterField m_ID = new TableAdapterField(
            FieldsName.ID,
            FieldsDescription.ID,
            DbType.Int32,
            0, null, true, true);

        TableAdapterField m_ReportLayoutId = new TableAdapterField(FieldsName.ReportLayoutId,
                                                            FieldsDescription.ReportLayoutId,
                                                            DbType.Int32);

        TableAdapterField m_CompanyDb = new TableAdapterField(FieldsName.CompanyDb,
                                                            FieldsDescription.CompanyDb,
                                                            100);

        TableAdapterField m_UserName = new TableAdapterField(FieldsName.UserName,
                                                            FieldsDescription.UserName,
                                                            100);

        TableAdapterField m_PrivilegeId = new TableAdapterField(FieldsName.PrivilegeId,
                                                            FieldsDescription.PrivilegeId,
                                                            DbType.Int32);

        public ReportLayoutAccess()
            : base("ReportLayoutAccess", false)
        {
        }

        public int ID
        {
            get { return m_ID.GetInt32(); }
            set { m_ID.Value = value; }
        }

        public int ReportLayoutId
        {
            get { return m_ReportLayoutId.GetInt32(); }
            set { m_ReportLayoutId.Value = value; }
        }

        public string CompanyDb
        {
            get { return m_CompanyDb.GetString(); }
            set { m_CompanyDb.Value = value; }
        }

        public string UserName
        {
            get { return m_UserName.GetString(); }
            set { m_UserName.Value = value; }
        }

        public int PrivilegeId
        {
            get { return m_PrivilegeId.GetInt32(); }
            set { m_PrivilegeId.Value = value; }
        }

        /// <summary>
        /// Typed view of PrivilegeId. Both properties read and write the same column.
        /// </summary>
        public ReportLayoutPrivilegeEnum PrivilegeEnum
        {
            get { return (ReportLayoutPrivilegeEnum)PrivilegeId; }
            set { PrivilegeId = value.To<Int32>(); }
        }

        /// <summary>
        /// Decides in this order: a public layout passes at once; otherwise a matching access row
        /// decides; with no row, only users whose SUPERUSER flag is Yes pass. Example: a non-public
        /// layout with a ReadOnly row gives true for ReadOnly and false for ReadAndWrite.
        /// </summary>
        public static bool UserHasAccess(string pCompanyDb, string pUserName, int ReportLayout, ReportLayoutPrivilegeEnum pAccessNeedes)
        {
            if (DBTaxOne.GetByKey<ReportLayout>(ReportLayout).Public)
                return true;

            var reportAccess = GetReportAccess(ReportLayout, pCompanyDb, pUserName);

            // With no access row, the outcome depends entirely on the user record returned by
            // B1Helper.GetUser for that user and company.
            if (reportAccess == null)
                return Obberel.DI.B1.Helpers.B1Helper.GetUser(pUserName, pCompanyDb).SUPERUSER == Obberel.DI.B1.eYesNo.Yes;

            switch (pAccessNeedes)
            {
                // Any privilege except NoAccess satisfies a read request, so a ReadAndWrite row
                // also grants reading.
                case ReportLayoutPrivilegeEnum.ReadOnly:
                    return reportAccess.PrivilegeEnum != ReportLayoutPrivilegeEnum.NoAccess;
                case ReportLayoutPrivilegeEnum.ReadAndWrite:
                    return reportAccess.PrivilegeEnum == ReportLayoutPrivilegeEnum.ReadAndWrite;
                // Any other requested value, NoAccess included, is refused.
                default:
                    return false;
            }
        }

        /// <summary>
        /// Filters on layout ID, user name and company by column-name strings through the Collumns
        /// indexer, so these strings must match FieldsName. Returns the first matching row, or null
        /// when none exists.
        /// </summary>
        static ReportLayoutAccess GetReportAccess(int reportLayoutId, string companyDb, string userName)
        {
            var rla = DBTaxOne.CreateObject<ReportLayoutAccess>();
            var query = new TableQuery(rla);

            query.Where.Add(new QueryParam(rla.Collumns["ReportLayoutId"], reportLayoutId));
            query.Where.Add(new QueryParam(rla.Collumns["UserName"], userName));
            query.Where.Add(new QueryParam(rla.Collumns["CompanyDb"], companyDb));

            return rla.FillCollection<ReportLayoutAccess>(query).FirstOrDefault();
        }
    }

    /// <summary>
    /// One binary layout per report. It has no key of its own and reuses the ReportLayout ID.
    /// </summary>
    [Serializable()]
    public class ReportLayoutFile : TableAdapter
    {
        public struct FieldsName
        {
            public const string ID = "ID";
            public const string Layout = "Layout";

        };

        TableAdapterField m_ID = new TableAdapterField(FieldsName.ID,
                                                        null,
                                                        DbType.Int32,
                                                        0, null, true, false);

        TableAdapterField m_Layout = new TableAdapterField(FieldsName.Layout,
                                                            null,
                                                            DbType.Binary);

        public ReportLayoutFile() : base("ReportLayoutFile", false) { }

        public int ID
        {
            get { return m_ID.GetInt32(); }
            set { m_ID.Value = value; }
        }

        /// <summary>
        /// Each get returns a new stream: empty when the column is null, otherwise one wrapping the
        /// stored byte array. A MemoryStream built over an array cannot grow, so edits must be
        /// written back through the setter. The setter stores ToArray(), which copies the whole
        /// content regardless of Position. Assigning null throws NullReferenceException.
        /// </summary>
        public MemoryStream Layout
        {
            get
            {
                if (m_Layout.Value == null) { return new MemoryStream(); }
                
                return new MemoryStream(m_Layout.Value as byte[]);
            }

            set { m_Layout.Value = value.ToArray(); }
        }

    }

    /// <summary>
    /// Links a layout to a form ID under the composite key (ReportLayout, FormID), with an Enable
    /// flag. It owns a list of field lines for that pair.
    /// </summary>
    [Serializable()]
    public class ReportLayoutFormID : TableAdapter
    {
        public struct FieldsName
        {
            public const string ReportLayout = "ReportLayout";
            public const string FormID = "FormID";
            public const string Enable = "Enable";
        };

        TableAdapterField m_ReportLayout = new TableAdapterField(FieldsName.ReportLayout,
                                                                null,
                                                                DbType.Int32,
                                                                0, null, 
                                                                true, false);

        TableAdapterField m_FormID = new TableAdapterField(FieldsName.FormID,
                                                            null,
                                                            DbType.String,
                                                            10, null, true, false);

        TableAdapterField m_Enable = new TableAdapterField(FieldsName.Enable,
                                                            null,
                                                            DbType.Boolean);

        /// <summary>
        /// The handlers make every add or update of this row also save its FormIDFields. The list
        /// starts empty, so saving before FillLines writes no field lines.
        /// </summary>
        public ReportLayoutFormID() : base("ReportLayoutFormID", false) 
        {
            base.OnAfterAdd += new TableAdapterEventHandler(ReportLayoutFormID_OnAfterAdd);
            base.OnAfterUpdate += new TableAdapterEventHandler(ReportLayoutFormID_OnAfterUpdate);
        
            FormIDFields = new List<ReportLayoutFormIDField>();
        }

        void ReportLayoutFormID_OnAfterUpdate(object Sender, TableAdapterEventArgs e)
        {
            SaveLines();
        }

        void ReportLayoutFormID_OnAfterAdd(object Sender, TableAdapterEventArgs e)
        {
            SaveLines();
        }

        public int ReportLayout
        {
            get { return m_ReportLayout.GetInt32(); }
            set { m_ReportLayout.Value = value; }
        }

        public string FormID
        {
            get { return m_FormID.GetString(); }
            set { m_FormID.Value = value; }
        }

        public bool Enable
        {
            get { return m_Enable.GetBool(); }
            set { m_Enable.Value = value; }
        }

        /// <summary>
        /// Sets both key parts before the parameterless GetByKey, which loads the row matching
        /// them.
        /// </summary>
        public bool GetByKey(int ReportLayout, string FormID)
        {
            this.ReportLayout = ReportLayout;
            this.FormID = FormID;

            return GetByKey();
        }


        /// <summary>
        /// Returns every form-ID row of one layout. Their FormIDFields stay empty until each one's
        /// FillLines runs, which ReportLayout.FillLines does.
        /// </summary>
        public List<ReportLayoutFormID> GetByReport(int pReportLayout)
        {
            var query = new TableQuery(this);
            query.Where.Add(new QueryParam(m_ReportLayout, pReportLayout));

            return GetCollection(query);
        }

        /// <summary>
        /// Returns every layout row tied to a form ID. One form can be linked to several layouts.
        /// </summary>
        public List<ReportLayoutFormID> GetByFormID(string pFormID)
        {
            var query = new TableQuery(this);
            query.Where.Add(new QueryParam(m_FormID, pFormID));

            return GetCollection(query);
        }

        /// <summary>
        /// An empty query with no conditions, so every row of the table is returned.
        /// </summary>
        public List<ReportLayoutFormID> GetAll()
        {
            TableQuery query = new TableQuery(this);

            return GetCollection(query);
        }

        public List<ReportLayoutFormIDField> FormIDFields { get; set; }

        /// <summary>
        /// Loads the field lines matching both ReportLayout and FormID of this row, so both must be
        /// set first.
        /// </summary>
        public void FillLines()
        {
            var reportLayoutFormIDField = DBTaxOne.CreateObject<ReportLayoutFormIDField>();
            FormIDFields = reportLayoutFormIDField.GetByFormID(this.ReportLayout, this.FormID);
        }

        /// <summary>
        /// Copies both key parts into every field line before saving. If this row's FormID or
        /// ReportLayout changed in memory, the lines follow it.
        /// </summary>
        public void SaveLines()
        {
            FormIDFields.ForEach(c =>
            {
                c.ReportLayout = this.ReportLayout;
                c.FormID = this.FormID;
            });

            DBTaxOne.SaveLines(FormIDFields);
        }

        /// <summary>
        /// Runs the query into a data table, then builds one object per returned row.
        /// </summary>
        List<ReportLayoutFormID> GetCollection(TableQuery pQuery)
        {
            return FillCollection<ReportLayoutFormID>(GetData(pQuery).Rows);
        }

    }

    /// <summary>
    /// Describes one field of a form inside a layout, keyed by layout, form ID and ID. It records a
    /// source, table, field, type and report parameter name.
    /// </summary>
    [Serializable()]
    public class ReportLayoutFormIDField : TableAdapter
    {
        public ReportLayoutFormIDField() : base("ReportLayoutFormIDField", false) { }

        /// <summary>
        /// Runs the default constructor first so the table name is set up, then calls CopyBy with
        /// the given instance.
        /// </summary>
        public ReportLayoutFormIDField(ReportLayoutFormIDField pReportLayoutFormIDField)
            : this()
        {
            CopyBy<ReportLayoutFormIDField>(pReportLayoutFormIDField);
        }

        public struct FieldsName
        {
            public const string ReportLayout = "ReportLayout";
            public const string FormID = "FormID";
            public const string ID = "ID";
            public const string Description = "Description";
            public const string Source = "Source";
            public const string Table = "Table";
            public const string Field = "Field";
            public const string Type = "Type";
            public const string ReportTableName = "ReportTableName";
            public const string ReportParamName = "ReportParamName";
        };

        TableAdapterField m_ReportLayout = new TableAdapterField(FieldsName.ReportLayout,
                                                                null,
                                                                DbType.Int32,
                                                                0, null,
                                                                true, false);

        TableAdapterField m_FormID = new TableAdapterField(FieldsName.FormID,
                                                            null,
                                                            DbType.String,
                                                            10, null,
                                                            true, false);

        TableAdapterField m_ID = new TableAdapterField(FieldsName.ID,
                                                        null,
                                                        DbType.Int32,
                                                        10, null,
                                                        true,
                                                        true);

        /// <summary>
        /// Description text of up to 100 characters.
        /// </summary>
        TableAdapterField m_Description = new TableAdapterField(FieldsName.Description,
                                                                null,
                                                                100);

        TableAdapterField m_Source = new TableAdapterField(FieldsName.Source,
                                                                null,
                                                                DbType.Int32);

        /// <summary>
        /// Table and Field are limited to 10 characters each.
        /// </summary>
        TableAdapterField m_Table = new TableAdapterField(FieldsName.Table,
                                                        null,
                                                        10);

        TableAdapterField m_Field = new TableAdapterField(FieldsName.Field,
                                                        null,
                                                        10);

        TableAdapterField m_Type = new TableAdapterField(FieldsName.Type,
                                                        null,
                                                        DbType.Int32);

        /// <summary>
        /// Report parameter name of up to 100 characters.
        /// </summary>
        TableAdapterField m_ReportParamName = new TableAdapterField(FieldsName.ReportParamName,
                                                        null,
                                                        100);

        public int ReportLayout
        {
            get { return m_ReportLayout.GetInt32(); }
            set { m_ReportLayout.Value = value; }
        }

        public string FormID
        {
            get { return m_FormID.GetString(); }
            set { m_FormID.Value = value; }
        }

        public int ID
        {
            get { return m_ID.GetInt32(); }
            set { m_ID.Value = value; }
        }

        public string Description
        {
            get { return m_Description.GetString(); }
            set { m_Description.Value = value; }
        }

        /// <summary>
        /// Source and Type are stored as int columns and cast to their enums. Unknown numbers still
        /// cast without error.
        /// </summary>
        public eSourceField Source
        {
            get { return (eSourceField)m_Source.GetInt32(); }
            set { m_Source.Value = (int)value; }
        }

        public string Table
        {
            get { return m_Table.GetString(); }
            set { m_Table.Value = value; }
        }

        public string Field
        {
            get { return m_Field.GetString(); }
            set { m_Field.Value = value; }
        }

        public eFieldType Type
        {
            get { return (eFieldType)m_Type.GetInt32(); }
            set { m_Type.Value = (int)value; }
        }

        public string ReportParamName
        {
            get { return m_ReportParamName.GetString(); }
            set { m_ReportParamName.Value = value; }
        }

        /// <summary>
        /// Sets all three key parts, then loads the matching row through the parameterless
        /// GetByKey.
        /// </summary>
        public bool GetByKey(int ReportLayout, string FormID, int ID)
        {
            this.ReportLayout = ReportLayout;
            this.FormID = FormID;
            this.ID = ID;

            return GetByKey();
        }

        /// <summary>
        /// Filters on both FormID and ReportLayout, because the same form ID can appear under
        /// different layouts.
        /// </summary>
        public List<ReportLayoutFormIDField> GetByFormID(int pReportLayout, string pFormID)
        {
            var query = new TableQuery(this);
            query.Where.Add(new QueryParam(m_FormID, pFormID));
            query.Where.Add(new QueryParam(m_ReportLayout, pReportLayout));

            return GetCollection(query);
        }

        /// <summary>
        /// Same pattern as ReportLayoutFormID.GetCollection: query into a data table, then one
        /// object per row.
        /// </summary>
        List<ReportLayoutFormIDField> GetCollection(TableQuery pQuery)
        {
            return FillCollection<ReportLayoutFormIDField>(GetData(pQuery).Rows);
        }

    }

    /// <summary>
    /// Links a layout to a menu item under the composite key (ReportLayout, MenuItem), with an
    /// Enable flag. Unlike the form-ID link, it has no line lists or event handlers.
    /// </summary>
    [Serializable()]
    public class ReportLayoutMenu : TableAdapter
    {
        public struct FieldsName
        {
            public const string ReportLayout = "ReportLayout";
            public const string MenuItem = "MenuItem";
            public const string Enable = "Enable";
        };

        TableAdapterField m_ReportLayout = new TableAdapterField(FieldsName.ReportLayout,
                                                                null,
                                                                DbType.Int32,
                                                                0, null,
                                                                true, false);

        /// <summary>
        /// Menu item identifier of up to 40 characters, the second part of the key.
        /// </summary>
        TableAdapterField m_MenuItem = new TableAdapterField(FieldsName.MenuItem,
                                                            null,
                                                            DbType.String,
                                                            40, null, true, false);

        TableAdapterField m_Enable = new TableAdapterField(FieldsName.Enable,
                                                            null,
                                                            DbType.Boolean);

        public ReportLayoutMenu() : base("ReportLayoutMenu", false) { }

        public int ReportLayout
        {
            get { return m_ReportLayout.GetInt32(); }
            set { m_ReportLayout.Value = value; }
        }

        public string MenuItem
        {
            get { return m_MenuItem.GetString(); }
            set { m_MenuItem.Value = value; }
        }

        public bool Enable
        {
            get { return m_Enable.GetBool(); }
            set { m_Enable.Value = value; }
        }

        /// <summary>
        /// Sets both key parts, then loads the row matching them.
        /// </summary>
        public bool GetByKey(int ReportLayout, string MenuItem)
        {
            this.ReportLayout = ReportLayout;
            this.MenuItem = MenuItem;

            return GetByKey();
        }

        /// <summary>
        /// Returns every menu link of one layout.
        /// </summary>
        public List<ReportLayoutMenu> GetByReport(int pReportLayout)
        {
            var query = new TableQuery(this);
            query.Where.Add(new QueryParam(m_ReportLayout, pReportLayout));

            return GetCollection(query);
        }

        List<ReportLayoutMenu> GetCollection(TableQuery pQuery)
        {
            return FillCollection<ReportLayoutMenu>(GetData(pQuery).Rows);
        }

        /// <summary>
        /// Returns every layout linked to one menu item.
        /// </summary>
        public List<ReportLayoutMenu> GetByMenuItem(string pMenuItem)
        {
            var query = new TableQuery(this);
            query.Where.Add(new QueryParam(m_MenuItem, pMenuItem));

            return GetCollection(query);
        }

        /// <summary>
        /// An empty query, so every menu link in the table is returned.
        /// </summary>
        public List<ReportLayoutMenu> GetAll()
        {
            TableQuery query = new TableQuery(this);

            return GetCollection(query);
        }

    }
}
