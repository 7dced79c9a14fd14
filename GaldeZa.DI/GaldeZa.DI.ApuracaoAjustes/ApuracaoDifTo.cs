/*
 * Defines a table-backed record with three string columns (ID, Grupo, Descricao) and fills the
 * table with a fixed set of default rows. The constructor names the table through
 * Definition.TableName, turns off the base class's default creation and hooks two events. After
 * the table is created, the seed handler builds 76 instances through DBGaldeZa.CreateObject and
 * passes them to SaveLines in one call. Before a row is added, ValidField throws if ID or
 * Descricao is blank. Column names come from FieldsName, so the field declarations,
 * InicialFieldName and the properties all share those keys.
 */
using Obberel.DI;
using Obberel.DI.B1.Tecnologia.Extensoes;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics.Eventing.Reader;
using System.Text;
using GaldeZa.DI.AssinaturaDigital;
using GaldeZa.DI.DadosGlobal;
using GaldeZa.DI.Exceptions;
using GaldeZa.Dominio.Assinatura;
using GaldeZa.Infra;
using GaldeZa.Tipos;
using GaldeZa.Tipos.Utils;

namespace GaldeZa.DI.ApuracaoAjustes
{
    /// <summary>
    /// Each instance holds one row: the three TableAdapterField members carry the column values and
    /// the public properties read and write them. The seed data tells rows apart only by the pair
    /// of Grupo and ID, because the same ID (for example "01") appears in groups "4", "0" and "2".
    /// </summary>
    public class ApuracaoDifTo : TableAdapter
    {

        /// <summary>
        /// ID column, named by FieldsName.ID and declared as DbType.String with size 10. The seed
        /// codes are two characters, such as "01" or "99", so they fit well within that size.
        /// </summary>
        private TableAdapterField m_ID = new TableAdapterField(
            FieldsName.ID,
            null,
            DbType.String,
            10,
            "",
            false,
            false);

        /// <summary>
        /// Grupo column with size 2. The seed data only uses the one-character values "0", "2" and
        /// "4". ValidField does not check it, so a row with an empty Grupo can still be added.
        /// </summary>
        private TableAdapterField m_Grupo = new TableAdapterField(
            FieldsName.Grupo,
            null,
            2);

        /// <summary>
        /// Descricao column with size 400. The setter passes text to the field as it is given, with
        /// no trimming or length check of its own.
        /// </summary>
        private TableAdapterField m_Descricao = new TableAdapterField(
            FieldsName.Descricao,
            null,
            400);

        /// <summary>
        /// Passes the table name to the base with defaultCreation turned off, then marks ID as the
        /// initial field through InicialValue and InicialFieldName.
        /// </summary>
        public ApuracaoDifTo()
            : base(Definition.TableName, defaultCreation: false)
        {
            InicialValue = true;
            InicialFieldName = FieldsName.ID;
            // Default rows are written from the after-create handler, so they are inserted only
            // when the base class raises that event. This instance itself gets no field values
            // here.
            OnAfterCreate += ApuracaoDifTo_OnAfterCreate;

            // Ties validation to the before-add event, so every add raised through it runs
            // ValidField. A blank ID or Descricao makes the handler throw, and the exception
            // propagates out of the event call.
            OnBeforeAdd += ApuracaoDifTo_OnBeforeAdd;
        }

        /// <summary>
        /// Resets LogCollection before validating so that messages from an earlier row do not carry
        /// over. Failures surface as the exceptions thrown by ValidField.
        /// </summary>
        private void ApuracaoDifTo_OnBeforeAdd(object sender, TableAdapterEventArgs e)
        {
            LogCollection = new List<Obberel.DI.Log>();

            ValidField();
        }

        /// <summary>
        /// Checks the two required fields in order, ID first and then Descricao. Each check throws
        /// a plain Exception whose message names the blank field, so an empty ID is reported even
        /// when Descricao is also empty. Both null and the empty string count as blank, but a value
        /// made only of spaces passes. If neither check throws, the result is whether LogCollection
        /// is still empty after the reset at the top.
        /// </summary>
        private bool ValidField()
        {
            LogCollection = new List<Obberel.DI.Log>();
            if (string.IsNullOrEmpty(ID)) throw new Exception($"O campo [Código] não pode ficar em branco");
            if (string.IsNullOrEmpty(Descricao)) throw new Exception($"O campo [Descrição] não pode ficar em branco");
            return LogCollection.Count == 0;
        }

       #region Fields Properties

        /// <summary>
        /// Reads the value through GetString and stores the raw value into the field on set. Grupo
        /// and Descricao below follow the same pattern.
        /// </summary>
        public string ID
        {
            get { return m_ID.GetString(); }
            set { m_ID.Value = value; }
        }
        public string Grupo
        {
            get { return m_Grupo.GetString(); }
            set { m_Grupo.Value = value; }
        }
        public string Descricao
        {
            get { return m_Descricao.GetString(); }
            set { m_Descricao.Value = value; }
        }
        #endregion

        /// <summary>
        /// Builds the default rows in three groups and saves them together. Group "4" holds codes
        /// 01 to 06 and 99 (7 rows), group "0" holds 01 to 06 and 98 (7 rows), and group "2" holds
        /// 01 to 60 plus 98 and 99 (62 rows), for 76 rows in all. Each row is a fresh instance from
        /// DBGaldeZa.CreateObject, not this instance. Nothing in this method calls ValidField
        /// directly.
        /// </summary>
        private void ApuracaoDifTo_OnAfterCreate(object sender, TableAdapterEventArgs e)
        {
            //Dados default

            LogCollection = new List<Obberel.DI.Log>();


            // Collects the rows so that SaveLines receives all of them in one batch after they are
            // built. To add a default code, append another create, set, Add block before the
            // SaveLines call.
            var ListTo = new List<ApuracaoDifTo>();

            // Every block follows the same order: create, set ID, Grupo and Descricao, then Add.
            // Reassigning DI to a new instance keeps each block's row separate. The list holds
            // references, so setting fields on DI after its Add, without creating a new one, would
            // change the row already in the list.
            var DI = DBGaldeZa.CreateObject<ApuracaoDifTo>();
            DI.ID = "01";
            DI.Grupo = "4";
            DI.Descricao = "Lei n. º 1.355/02 - Art. 9º, inc. I, alínea a";
            ListTo.Add(DI);

            DI = DBGaldeZa.CreateObject<ApuracaoDifTo>();
            DI.ID = "02";
            DI.Grupo = "4";
            DI.Descricao = "Lei n. º 1.355/02 - Art. 9º, inc. I, alínea b";
            ListTo.Add(DI);

            DI = DBGaldeZa.CreateObject<ApuracaoDifTo>();
            DI.ID = "03";
            DI.Grupo = "4";
            DI.Descricao = "Lei n.º 1.745/2006 – Art. 1º";
            ListTo.Add(DI);

            DI = DBGaldeZa.CreateObject<ApuracaoDifTo>();
            DI.ID = "04";
            DI.Grupo = "4";
            DI.Descricao = "Lei n.º 2.845/2006 – Art. 7º, Inc. I";
            ListTo.Add(DI);

            DI = DBGaldeZa.CreateObject<ApuracaoDifTo>();
            DI.ID = "05";
            DI.Grupo = "4";
            // Descriptions are stored exactly as typed, including trailing spaces such as the one
            // here. Any code that compares Descricao text must match them exactly.
            DI.Descricao = "Lei n.º 2.845/2006 – Art. 7º, Inc. II ";
            ListTo.Add(DI);

            DI = DBGaldeZa.CreateObject<ApuracaoDifTo>();
            DI.ID = "06";
            DI.Grupo = "4";
            DI.Descricao = "Lei n.º 2.845/2006 – Art. 7º, Inc. III";
            ListTo.Add(DI);

            DI = DBGaldeZa.CreateObject<ApuracaoDifTo>();
            // Code 99 closes group "4". The next block starts group "0" again from 01, so the same
            // ID appears in more than one group.
            DI.ID = "99";
            DI.Grupo = "4";
            DI.Descricao = "Outras";
            ListTo.Add(DI);

            DI = DBGaldeZa.CreateObject<ApuracaoDifTo>();
            DI.ID = "01";
            DI.Grupo = "0";
            DI.Descricao = "Decreto n.º 2.912/06 - Art. 386, §1º do RICMS.";
            ListTo.Add(DI);

            DI = DBGaldeZa.CreateObject<ApuracaoDifTo>();
            DI.ID = "02";
            DI.Grupo = "0";
            DI.Descricao = "Lei n. º 1.287/2001 - Art. 29º, combinado com Dec. 2912/06. Art. 20 a 27 do RICMS.";
            ListTo.Add(DI);

            DI = DBGaldeZa.CreateObject<ApuracaoDifTo>();
            DI.ID = "03";
            DI.Grupo = "0";
            DI.Descricao = "Lei n.º 1.532/2004 – Art.5º, Parágrafo único, Inc. I";
            ListTo.Add(DI);

            DI = DBGaldeZa.CreateObject<ApuracaoDifTo>();
            DI.ID = "04";
            DI.Grupo = "0";
            DI.Descricao = "Lei n.º 1.532/2004 – Art.5º, Parágrafo único, Inc. II";
            ListTo.Add(DI);

            DI = DBGaldeZa.CreateObject<ApuracaoDifTo>();
            DI.ID = "05";
            DI.Grupo = "0";
            DI.Descricao = "Lei n.º 1.532/2004 – Art.5º, Parágrafo único, Inc. III";
            ListTo.Add(DI);

            DI = DBGaldeZa.CreateObject<ApuracaoDifTo>();
            DI.ID = "06";
            DI.Grupo = "0";
            DI.Descricao = "Lei n.º 1.532/2004 – Art.5º, Parágrafo único, Inc. IV";
            ListTo.Add(DI);

            DI = DBGaldeZa.CreateObject<ApuracaoDifTo>();
            // Group "0" ends with code 98 rather than 99. The text of that row is longer than most
            // but still well under the 400 size of Descricao.
            DI.ID = "98";
            DI.Grupo = "0";
            DI.Descricao = "Portaria Sefaz n.º 916/2005 – Art.2º, Inc. II. Outros Débitos (Imposto a Recolher inferior a R$ 50,00 transportado do período anterior)";
            ListTo.Add(DI);

            // Group "2" runs in sequence from 01 to 60, then adds 98 and 99 at the end.
            DI = DBGaldeZa.CreateObject<ApuracaoDifTo>();
            DI.ID = "01";
            DI.Grupo = "2";
            DI.Descricao = "Lei n. º 1.201/2000 - Art. 1º, inc. I, alínea a (c/ redação dada pela Lei n. º 1.584/2005)";
            ListTo.Add(DI);

            DI = DBGaldeZa.CreateObject<ApuracaoDifTo>();
            DI.ID = "02";
            DI.Grupo = "2";
            DI.Descricao = "Lei n. º 1.201/2000 - Art. 1º, inc. I, alínea b (c/ redação dada pela Lei n. º 1.584/2005)";
            ListTo.Add(DI);

            DI = DBGaldeZa.CreateObject<ApuracaoDifTo>();
            DI.ID = "03";
            DI.Grupo = "2";
            DI.Descricao = "Lei n. º 1.173/2000 - Art. 2º, inc. I (c/ redação dada pela Lei n. º 2.084/2009) ";
            ListTo.Add(DI);

            DI = DBGaldeZa.CreateObject<ApuracaoDifTo>();
            DI.ID = "04";
            DI.Grupo = "2";
            DI.Descricao = "Lei n. º 1.173/2000 - Art. 2º, inc. II ";
            ListTo.Add(DI);

            DI = DBGaldeZa.CreateObject<ApuracaoDifTo>();
            DI.ID = "05";
            DI.Grupo = "2";
            DI.Descricao = "Lei n. º 1.173/2000 - Art. 2º, inc. IV";
            ListTo.Add(DI);

            DI = DBGaldeZa.CreateObject<ApuracaoDifTo>();
            DI.ID = "06";
            DI.Grupo = "2";
            DI.Descricao = "Lei n. º 1.173/2000 - Art. 2º, inc. V (c/ redação dada pela Lei n. º 1.443/2004)";
            ListTo.Add(DI);

            DI = DBGaldeZa.CreateObject<ApuracaoDifTo>();
            DI.ID = "07";
            DI.Grupo = "2";
            DI.Descricao = "Lei n. º 1.173/2000 - Art. 2º, inc. VI (acrescentada pela Lei n. º 1.189/2000)";
            ListTo.Add(DI);

            DI = DBGaldeZa.CreateObject<ApuracaoDifTo>();
            DI.ID = "08";
            DI.Grupo = "2";
            DI.Descricao = "Lei n. º 1.173/2000 - Art. 2º, inc. VIII (c/ redação dada pela Lei n. º 2.393/2010)";
            ListTo.Add(DI);

            DI = DBGaldeZa.CreateObject<ApuracaoDifTo>();
            DI.ID = "09";
            DI.Grupo = "2";
            DI.Descricao = "Lei n. º 1.173/2000 - Art. 2º, inc. IX (c/ redação dada pela Lei n. º 1.707/2006)";
            ListTo.Add(DI);

            DI = DBGaldeZa.CreateObject<ApuracaoDifTo>();
            DI.ID = "10";
            DI.Grupo = "2";
            DI.Descricao = "Lei n. º 1.173/2000 - Art. 2º, inc. X (c/ redação dada pela Lei n. º 1.707/2006)";
            ListTo.Add(DI);

            DI = DBGaldeZa.CreateObject<ApuracaoDifTo>();
            DI.ID = "11";
            DI.Grupo = "2";
            DI.Descricao = "Lei n. º 1.173/2000 - Art. 2º, inc. XI (c/ redação dada pela Lei n. º 1.728/2006)";
            ListTo.Add(DI);

            DI = DBGaldeZa.CreateObject<ApuracaoDifTo>();
            DI.ID = "12";
            DI.Grupo = "2";
            DI.Descricao = "Lei n. º 1.173/2000 - Art. 2º, § 1º, inc. I (c/ redação dada pela Lei n. º 1.707/2006)";
            ListTo.Add(DI);

            DI = DBGaldeZa.CreateObject<ApuracaoDifTo>();
            DI.ID = "13";
            DI.Grupo = "2";
            DI.Descricao = "Lei n. º 1.173/2000 - Art. 2º, § 1º, inc. II, alínea a (c/ redação dada pela Lei n. º 1.707/2006)";
            ListTo.Add(DI);

            DI = DBGaldeZa.CreateObject<ApuracaoDifTo>();
            DI.ID = "14";
            DI.Grupo = "2";
            DI.Descricao = "Lei n. º 1.173/2000 - Art. 2º, § 1º, inc. II, alínea b (c/ redação dada pela Lei n. º 1.707/2006)";
            ListTo.Add(DI);

            DI = DBGaldeZa.CreateObject<ApuracaoDifTo>();
            DI.ID = "15";
            DI.Grupo = "2";
            DI.Descricao = "Lei n. º 1.303/2002 - Art. 3º, inc. I";
            ListTo.Add(DI);

            DI = DBGaldeZa.CreateObject<ApuracaoDifTo>();
            DI.ID = "16";
            DI.Grupo = "2";
            DI.Descricao = "Lei n. º 1.303/2002 - Art. 3º, inc. II, alínea a";
            ListTo.Add(DI);

            DI = DBGaldeZa.CreateObject<ApuracaoDifTo>();
            DI.ID = "17";
            DI.Grupo = "2";
            DI.Descricao = "Lei n. º 1.303/2002 - Art. 3º, inc. II, alínea b";
            ListTo.Add(DI);

            DI = DBGaldeZa.CreateObject<ApuracaoDifTo>();
            DI.ID = "18";
            DI.Grupo = "2";
            DI.Descricao = "Lei n. º 1.303/2002 - Art. 3º, inc. II, alínea c";
            ListTo.Add(DI);

            DI = DBGaldeZa.CreateObject<ApuracaoDifTo>();
            DI.ID = "19";
            DI.Grupo = "2";
            DI.Descricao = "Lei n. º 1.303/2002 - Art. 3º, inc. III, alínea a";
            ListTo.Add(DI);

            DI = DBGaldeZa.CreateObject<ApuracaoDifTo>();
            DI.ID = "20";
            DI.Grupo = "2";
            DI.Descricao = "Lei n. º 1.303/2002 - Art. 3º, inc. III, alínea b";
            ListTo.Add(DI);

            DI = DBGaldeZa.CreateObject<ApuracaoDifTo>();
            DI.ID = "21";
            DI.Grupo = "2";
            DI.Descricao = "Lei n. º 1.385/2003 - Art. 4º, inc. II, alínea a (c/ redação dada pela Lei n. º 1.762/2007)";
            ListTo.Add(DI);

            DI = DBGaldeZa.CreateObject<ApuracaoDifTo>();
            DI.ID = "22";
            DI.Grupo = "2";
            DI.Descricao = "Lei n. º 1.385/2003 - Art. 4º, inc. II, alínea b";
            ListTo.Add(DI);

            DI = DBGaldeZa.CreateObject<ApuracaoDifTo>();
            DI.ID = "23";
            DI.Grupo = "2";
            DI.Descricao = "Lei n. º 1.385/2003 - Art. 4º, inc. II, alínea c (c/ redação dada pela Lei n. º 1.875/2007 e revogada pela Lei n. º 2.172/2009)";
            ListTo.Add(DI);

            DI = DBGaldeZa.CreateObject<ApuracaoDifTo>();
            DI.ID = "24";
            DI.Grupo = "2";
            DI.Descricao = "Lei n. º 1.641/2005 - Art. 1º, inciso I";
            ListTo.Add(DI);

            DI = DBGaldeZa.CreateObject<ApuracaoDifTo>();
            DI.ID = "25";
            DI.Grupo = "2";
            DI.Descricao = "Lei n. º 1.695/2006 - Art. 3º, inc. I";
            ListTo.Add(DI);

            DI = DBGaldeZa.CreateObject<ApuracaoDifTo>();
            DI.ID = "26";
            DI.Grupo = "2";
            DI.Descricao = "Lei n. º 1.695/2006 - Art. 3º, inc. II";
            ListTo.Add(DI);

            DI = DBGaldeZa.CreateObject<ApuracaoDifTo>();
            DI.ID = "27";
            DI.Grupo = "2";
            DI.Descricao = "Lei n. º 1.695/2006 - Art. 3º, inc. III";
            ListTo.Add(DI);

            DI = DBGaldeZa.CreateObject<ApuracaoDifTo>();
            DI.ID = "28";
            DI.Grupo = "2";
            DI.Descricao = "Lei n. º 1.532/2004 - Art. 2º, Inc. I, alínea a";
            ListTo.Add(DI);

            DI = DBGaldeZa.CreateObject<ApuracaoDifTo>();
            DI.ID = "29";
            DI.Grupo = "2";
            DI.Descricao = "Lei n. º 1.532/2004 - Art. 2º, Inc. I, alínea b";
            ListTo.Add(DI);

            DI = DBGaldeZa.CreateObject<ApuracaoDifTo>();
            DI.ID = "30";
            DI.Grupo = "2";
            DI.Descricao = "Lei n. º 1.532/2004 - Art. 2º, Inc. I, alínea c";
            ListTo.Add(DI);

            DI = DBGaldeZa.CreateObject<ApuracaoDifTo>();
            DI.ID = "31";
            DI.Grupo = "2";
            DI.Descricao = "Lei n. º 1.532/2004 - Art. 2º, Inc. II, alínea a ";
            ListTo.Add(DI);

            DI = DBGaldeZa.CreateObject<ApuracaoDifTo>();
            DI.ID = "32";
            DI.Grupo = "2";
            DI.Descricao = "Lei n. º 1.532/2004 - Art. 2º, Inc. II, alínea b ";
            ListTo.Add(DI);

            DI = DBGaldeZa.CreateObject<ApuracaoDifTo>();
            DI.ID = "33";
            DI.Grupo = "2";
            DI.Descricao = "Lei n. º 1.532/2004 - Art. 2º, Inc. II, alínea c ";
            ListTo.Add(DI);

            DI = DBGaldeZa.CreateObject<ApuracaoDifTo>();
            DI.ID = "34";
            DI.Grupo = "2";
            DI.Descricao = "Lei n. º 1.532/2004 - Art. 2º, Inc. II, alínea d ";
            ListTo.Add(DI);

            DI = DBGaldeZa.CreateObject<ApuracaoDifTo>();
            DI.ID = "35";
            DI.Grupo = "2";
            DI.Descricao = "Lei n. º 1.532/2004 - Art. 2º, Inc. III, alínea a ";
            ListTo.Add(DI);

            DI = DBGaldeZa.CreateObject<ApuracaoDifTo>();
            DI.ID = "36";
            DI.Grupo = "2";
            DI.Descricao = "Lei n. º 1.532/2004 - Art. 2º, Inc. III, alínea b ";
            ListTo.Add(DI);

            DI = DBGaldeZa.CreateObject<ApuracaoDifTo>();
            DI.ID = "37";
            DI.Grupo = "2";
            DI.Descricao = "Lei n. º 1.532/2004 - Art. 2º, Inc. IV, alínea a ";
            ListTo.Add(DI);

            DI = DBGaldeZa.CreateObject<ApuracaoDifTo>();
            DI.ID = "38";
            DI.Grupo = "2";
            DI.Descricao = "Lei n. º 1.532/2004 - Art. 2º, Inc. IV, alínea b ";
            ListTo.Add(DI);

            DI = DBGaldeZa.CreateObject<ApuracaoDifTo>();
            DI.ID = "39";
            DI.Grupo = "2";
            DI.Descricao = "Lei n. º 1.532/2004 - Art. 2º, Inc. V, alínea a ";
            ListTo.Add(DI);

            DI = DBGaldeZa.CreateObject<ApuracaoDifTo>();
            DI.ID = "40";
            DI.Grupo = "2";
            DI.Descricao = "Lei n. º 1.532/2004 - Art. 2º, Inc. V, alínea b ";
            ListTo.Add(DI);

            DI = DBGaldeZa.CreateObject<ApuracaoDifTo>();
            DI.ID = "41";
            DI.Grupo = "2";
            DI.Descricao = "Lei n. º 1.532/2004 - Art. 2º, Inc. VI, alínea a ";
            ListTo.Add(DI);

            DI = DBGaldeZa.CreateObject<ApuracaoDifTo>();
            DI.ID = "42";
            DI.Grupo = "2";
            DI.Descricao = "Lei n. º 1.532/2004 - Art. 2º, Inc. VI, alínea b ";
            ListTo.Add(DI);

            DI = DBGaldeZa.CreateObject<ApuracaoDifTo>();
            DI.ID = "43";
            DI.Grupo = "2";
            DI.Descricao = "Lei n. º 1.532/2004 - Art. 2º, Inc. VI, alínea c ";
            ListTo.Add(DI);

            DI = DBGaldeZa.CreateObject<ApuracaoDifTo>();
            DI.ID = "44";
            DI.Grupo = "2";
            DI.Descricao = "Lei n. º 1.086/1999 - Art. 2º";
            ListTo.Add(DI);

            DI = DBGaldeZa.CreateObject<ApuracaoDifTo>();
            DI.ID = "45";
            DI.Grupo = "2";
            DI.Descricao = "Lei n. º 1.095/1999 - Art. 2º";
            ListTo.Add(DI);

            DI = DBGaldeZa.CreateObject<ApuracaoDifTo>();
            DI.ID = "46";
            DI.Grupo = "2";
            DI.Descricao = "Lei n. º 1.385/2003 - Art. 4º, Inc. II, alínea d (acrescentada pela Lei n. º 2.172/2009)";
            ListTo.Add(DI);

            DI = DBGaldeZa.CreateObject<ApuracaoDifTo>();
            DI.ID = "47";
            DI.Grupo = "2";
            DI.Descricao = "Lei n. º 1.385/2003 - Art. 4º, Inc. II, alínea e item 1 (acrescentada pela Lei n. º 2.390/2010) ";
            ListTo.Add(DI);

            DI = DBGaldeZa.CreateObject<ApuracaoDifTo>();
            DI.ID = "48";
            DI.Grupo = "2";
            DI.Descricao = "Lei n. º 1.385/2003 - Art. 4º, Inc. II, alínea e item 2 (acrescentada pela Lei n. º 2.390/2010)";
            ListTo.Add(DI);

            DI = DBGaldeZa.CreateObject<ApuracaoDifTo>();
            DI.ID = "49";
            DI.Grupo = "2";
            DI.Descricao = "Lei n. º 1.385/2003 - Art. 4º, Inc. II, alínea e item 3 (acrescentada pela Lei n. º 2.390/2010)";
            ListTo.Add(DI);

            DI = DBGaldeZa.CreateObject<ApuracaoDifTo>();
            DI.ID = "50";
            DI.Grupo = "2";
            DI.Descricao = "Lei n. º 1.201/2000 - Art. 1º, inc. III, alínea a (c/ redação dada pela Lei 1.875/2007)";
            ListTo.Add(DI);

            DI = DBGaldeZa.CreateObject<ApuracaoDifTo>();
            DI.ID = "51";
            DI.Grupo = "2";
            DI.Descricao = "Lei n. º 1.201/2000 - Art. 1º, inc. III, alínea b (c/ redação dada pela Lei 1.875/2007)";
            ListTo.Add(DI);

            DI = DBGaldeZa.CreateObject<ApuracaoDifTo>();
            DI.ID = "52";
            DI.Grupo = "2";
            DI.Descricao = "Lei n. º 1.349/2002 - Art.1º.";
            ListTo.Add(DI);

            DI = DBGaldeZa.CreateObject<ApuracaoDifTo>();
            DI.ID = "53";
            DI.Grupo = "2";
            DI.Descricao = "Lei n. º 1.355/2002 - Art. 9º, inc. III, alínea a. ";
            ListTo.Add(DI);

            DI = DBGaldeZa.CreateObject<ApuracaoDifTo>();
            DI.ID = "54";
            DI.Grupo = "2";
            DI.Descricao = "Lei n. º 1.355/2002 - Art. 9º, inc. III, alínea b. ";
            ListTo.Add(DI);

            DI = DBGaldeZa.CreateObject<ApuracaoDifTo>();
            DI.ID = "55";
            DI.Grupo = "2";
            DI.Descricao = "Lei n. º 1.400/2003 - Art. 1º. ";
            ListTo.Add(DI);

            DI = DBGaldeZa.CreateObject<ApuracaoDifTo>();
            DI.ID = "56";
            DI.Grupo = "2";
            DI.Descricao = "Lei n. º 1.790/2007 - Art. 1º, inc. I, alínea a. ";
            ListTo.Add(DI);

            DI = DBGaldeZa.CreateObject<ApuracaoDifTo>();
            DI.ID = "57";
            DI.Grupo = "2";
            DI.Descricao = "Lei n. º 1.790/2007 - Art. 1º, inc. I, alínea b. ";
            ListTo.Add(DI);

            DI = DBGaldeZa.CreateObject<ApuracaoDifTo>();
            DI.ID = "58";
            DI.Grupo = "2";
            DI.Descricao = "Lei n. º 1.790/2007 - Art. 1º, inc. II ";
            ListTo.Add(DI);

            DI = DBGaldeZa.CreateObject<ApuracaoDifTo>();
            DI.ID = "59";
            DI.Grupo = "2";
            DI.Descricao = "Lei n. º 1.790/2007 - Art. 2º, inc. I. ";
            ListTo.Add(DI);

            DI = DBGaldeZa.CreateObject<ApuracaoDifTo>();
            DI.ID = "60";
            DI.Grupo = "2";
            DI.Descricao = "Lei n. º 1.790/2007 - Art. 2º, inc. II. ";
            ListTo.Add(DI);

            DI = DBGaldeZa.CreateObject<ApuracaoDifTo>();
            // Code 98 in group "2" pairs with code 98 in group "0", each with its own description.
            DI.ID = "98";
            DI.Grupo = "2";
            DI.Descricao = "Outros Créditos (Imposto a Recolher inferior a R$ 50,00 a ser transportado para o período seguinte)";
            ListTo.Add(DI);

            DI = DBGaldeZa.CreateObject<ApuracaoDifTo>();
            DI.ID = "99";
            DI.Grupo = "2";
            DI.Descricao = "Outras";
            ListTo.Add(DI);

            // Hands all 76 rows to SaveLines in one call. Nothing is passed for saving before the
            // list is complete, so an exception while the list is being built means no row reaches
            // SaveLines.
            SaveLines(ListTo);
        }

        /// <summary>
        /// Holds the table name that the constructor passes to the base class.
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = "ApuracaoDifTo";
        }

        /// <summary>
        /// Column names shared by the field declarations and InicialFieldName. Changing a value
        /// here renames that column in every place this class uses it.
        /// </summary>
        public struct FieldsName
        {

            public static readonly string ID = "ID";
            public static readonly string Grupo = "Grupo";
            public static readonly string Descricao = "Descricao";

        }
    }
}
