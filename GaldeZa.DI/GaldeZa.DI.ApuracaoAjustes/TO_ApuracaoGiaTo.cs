/*
 * Defines a table adapter for the ApuracaoGiaTo table with three string columns, ID, Grupo and
 * Descricao. Each column is backed by a TableAdapterField and exposed through a property. The
 * constructor wires two base events. Before a row is added, ValidField throws if ID or Descricao
 * is blank. After the table is created, a handler builds 76 fixed rows and hands them to SaveLines
 * in a single call. The seed rows fall under three Grupo values, "4", "0" and "2", and the same ID
 * text recurs across groups, so within the list only the ID and Grupo pair tells rows apart.
 */
namespace GaldeZa.DI.ApuracaoAjustes
{
    /// <summary>
    /// Storage behaviour comes from Obberel.DI.TableAdapter. This class supplies the column fields,
    /// the blank-field check and the seed list.
    /// </summary>
    public class ApuracaoGiaTo : Obberel.DI.TableAdapter
    {
        /// <summary>
        /// Holds the table name that every instance passes to the base constructor, so changing it
        /// changes that name for all instances at once.
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = "ApuracaoGiaTo";
        }

        /// <summary>
        /// These names are used both to build the TableAdapterField members below and as the base's
        /// InicialFieldName. Renaming a column here keeps both uses in step.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string ID = "ID";
            public static readonly string Grupo = "Grupo";
            public static readonly string Descricao = "Descricao";
        }

        #region fields

        /// <summary>
        /// ID uses the longer TableAdapterField overload, which also passes DbType.String, 10, an
        /// empty string and two false flags. Grupo and Descricao use the short overload with only
        /// the name, null and a number (2 and 400).
        /// </summary>
        private readonly Obberel.DI.TableAdapterField m_ID = new Obberel.DI.TableAdapterField(ApuracaoGiaTo.FieldsName.ID, null, System.Data.DbType.String, 10, "", false, false);
        private readonly Obberel.DI.TableAdapterField m_Grupo = new Obberel.DI.TableAdapterField(ApuracaoGiaTo.FieldsName.Grupo, null, 2);
        private readonly Obberel.DI.TableAdapterField m_Descricao = new Obberel.DI.TableAdapterField(ApuracaoGiaTo.FieldsName.Descricao, null, 400);
        #endregion

        #region constructor

        /// <summary>
        /// The false argument goes to the base together with the table name. Handlers are attached
        /// per instance, so each ApuracaoGiaTo object carries its own subscriptions, including the
        /// objects made by DBTaxOne.CreateObject in the seed method.
        /// </summary>
        public ApuracaoGiaTo() : base(Definition.TableName, false)
        { 
            // Turns on the base's InicialValue option and ties it to the ID column through
            // FieldsName rather than a literal, so a rename there is picked up here as well.
            base.InicialValue = true;
            base.InicialFieldName = FieldsName.ID;
            // OnAfterCreate runs the seed method below and OnBeforeAdd runs the blank-field check.
            // Neither handler is detached anywhere in this class.
            base.OnAfterCreate += new Obberel.DI.TableAdapterEventHandler(AjustesSPEDApuracaoTo_OnAfterCreate);
            base.OnBeforeAdd += new Obberel.DI.TableAdapterEventHandler(AjustesSPEDApuracaoTo_OnBeforeAdd);
        }

        #endregion

        #region eventos

        /// <summary>
        /// Runs before the base adds a row. The exception that ValidField throws on a blank field
        /// is not caught here, so it propagates out of the handler to whatever raised the event.
        /// </summary>
        private void AjustesSPEDApuracaoTo_OnBeforeAdd(object sender, Obberel.DI.TableAdapterEventArgs e)
        {
            LogCollection = new System.Collections.Generic.List<Obberel.DI.Log>();            
            ValidField();
        }

        /// <summary>
        /// Checks the two required columns in order, ID first, so a row that is blank in both
        /// reports only the ID message. Nothing in this method adds to LogCollection, so failure is
        /// signalled only by the exception.
        /// </summary>
        private bool ValidField()
        {
            LogCollection = new System.Collections.Generic.List<Obberel.DI.Log>();
            // string.IsNullOrEmpty treats both null and "" as blank. A value made only of spaces,
            // such as " ", passes this check and is accepted.
            if (string.IsNullOrEmpty(this.ID))
            {
                // The message names the field by its user-facing label, [Código], not by the
                // column name ID, so anyone searching logs for "ID" will not find it.
                throw new System.Exception("O campo [Código] não pode ficar em branco");
            }
            if (string.IsNullOrEmpty(this.Descricao))
            {
                throw new System.Exception("O campo [Descrição] não pode ficar em branco");
            }
            // Compares the count with zero. Since no entries were added after the reset on the
            // first line, this yields true whenever the method gets this far.
            return LogCollection.Count.Equals(0);
        }

        /// <summary>
        /// Código da Apuração de Ajustes.
        /// </summary>
        public string ID
        {
            // Reads go through GetString on the backing field, and writes store the given value in
            // Value unchanged. No trimming or checking happens in the property, so blank values
            // are caught only later by ValidField.
            get { return m_ID.GetString(); }
            set { m_ID.Value = value; }
        }

        public string Grupo
        {
            // Grupo is not checked anywhere in this class and may be left blank. The seed data
            // gives it only the one-character values "4", "0" and "2".
            get { return m_Grupo.GetString(); }
            set { m_Grupo.Value = value; }
        }

        /// <summary>
        /// Descrição da Apuração de Ajustes.
        /// </summary>
        public string Descricao
        {
            // Descricao is the second of the two fields that ValidField requires. Like the other
            // properties, it passes reads and writes straight through to its backing field.
            get { return m_Descricao.GetString(); }
            set { m_Descricao.Value = value; }
        }
        
        /// <summary>
        /// Seeds the table right after it is created. Each row is a new object from
        /// DBTaxOne.CreateObject, filled with ID, Grupo and Descricao and appended to a local list.
        /// The list runs Grupo "4", then "0", then "2", with IDs ascending and the 98 and 99
        /// entries last in their group. LogCollection is reset first so the run starts with an
        /// empty log.
        /// </summary>
        private void AjustesSPEDApuracaoTo_OnAfterCreate(object sender, Obberel.DI.TableAdapterEventArgs e)
        {
            LogCollection = new System.Collections.Generic.List<Obberel.DI.Log>();
            System.Collections.Generic.List<ApuracaoGiaTo> collection = new System.Collections.Generic.List<ApuracaoGiaTo>();
            // to is reused for every row, but each block first replaces it with a new object. A
            // block that skipped the CreateObject call would overwrite the previous row's values
            // and add that same object to the list a second time.
            ApuracaoGiaTo to = null;


            // Grupo "4" holds IDs 01 to 06 plus 99, seven rows. Every seeded row sets a non-empty
            // ID and Descricao, the two fields ValidField requires.
            to = DBTaxOne.CreateObject<ApuracaoGiaTo>();
            to.ID = "01";
            to.Grupo = "4";
            to.Descricao = "Lei n. º 1.355/02 - Art. 9º, inc. I, alínea a";
            collection.Add(to);

            to = DBTaxOne.CreateObject<ApuracaoGiaTo>();
            to.ID = "02";
            to.Grupo = "4";
            to.Descricao = "Lei n. º 1.355/02 - Art. 9º, inc. I, alínea b";
            collection.Add(to);

            to = DBTaxOne.CreateObject<ApuracaoGiaTo>();
            to.ID = "03";
            to.Grupo = "4";
            to.Descricao = "Lei n.º 1.745/2006 – Art. 1º";
            collection.Add(to);

            to = DBTaxOne.CreateObject<ApuracaoGiaTo>();
            to.ID = "04";
            to.Grupo = "4";
            to.Descricao = "Lei n.º 2.845/2006 – Art. 7º, Inc. I";
            collection.Add(to);

            to = DBTaxOne.CreateObject<ApuracaoGiaTo>();
            to.ID = "05";
            to.Grupo = "4";
            to.Descricao = "Lei n.º 2.845/2006 – Art. 7º, Inc. II ";
            collection.Add(to);

            to = DBTaxOne.CreateObject<ApuracaoGiaTo>();
            to.ID = "06";
            to.Grupo = "4";
            to.Descricao = "Lei n.º 2.845/2006 – Art. 7º, Inc. III";
            collection.Add(to);

            // 99 closes Grupo "4" with the generic text "Outras", the same description that 99
            // carries at the end of Grupo "2".
            to = DBTaxOne.CreateObject<ApuracaoGiaTo>();
            to.ID = "99";
            to.Grupo = "4";
            to.Descricao = "Outras";
            collection.Add(to);

            // Grupo "0" holds IDs 01 to 06 plus 98, seven rows, and has no 99 entry. ID "01" here
            // repeats the ID of the first Grupo "4" row, so Grupo is what tells the two apart.
            to = DBTaxOne.CreateObject<ApuracaoGiaTo>();
            to.ID = "01";
            to.Grupo = "0";
            to.Descricao = "Decreto n.º 2.912/06 - Art. 386, §1º do RICMS.";
            collection.Add(to);

            to = DBTaxOne.CreateObject<ApuracaoGiaTo>();
            to.ID = "02";
            to.Grupo = "0";
            to.Descricao = "Lei n. º 1.287/2001 - Art. 29º, combinado com Dec. 2912/06. Art. 20 a 27 do RICMS.";
            collection.Add(to);

            to = DBTaxOne.CreateObject<ApuracaoGiaTo>();
            to.ID = "03";
            to.Grupo = "0";
            to.Descricao = "Lei n.º 1.532/2004 – Art.5º, Parágrafo único, Inc. I";
            collection.Add(to);

            to = DBTaxOne.CreateObject<ApuracaoGiaTo>();
            to.ID = "04";
            to.Grupo = "0";
            to.Descricao = "Lei n.º 1.532/2004 – Art.5º, Parágrafo único, Inc. II";
            collection.Add(to);

            to = DBTaxOne.CreateObject<ApuracaoGiaTo>();
            to.ID = "05";
            to.Grupo = "0";
            to.Descricao = "Lei n.º 1.532/2004 – Art.5º, Parágrafo único, Inc. III";
            collection.Add(to);

            to = DBTaxOne.CreateObject<ApuracaoGiaTo>();
            to.ID = "06";
            to.Grupo = "0";
            to.Descricao = "Lei n.º 1.532/2004 – Art.5º, Parágrafo único, Inc. IV";
            collection.Add(to);

            // 98 in Grupo "0" and 98 in Grupo "2" share an ID but hold different descriptions, and
            // only their Grupo separates them.
            to = DBTaxOne.CreateObject<ApuracaoGiaTo>();
            to.ID = "98";
            to.Grupo = "0";
            to.Descricao = "Portaria Sefaz n.º 916/2005 – Art.2º, Inc. II. Outros Débitos (Imposto a Recolher inferior a R$ 50,00 transportado do período anterior)";
            collection.Add(to);

            // Grupo "2" runs IDs 01 to 60 without gaps, then 98 and 99, for 62 rows. Added to the
            // 14 rows of the first two groups, this makes 76 rows passed to SaveLines.
            to = DBTaxOne.CreateObject<ApuracaoGiaTo>();
            to.ID = "01";
            to.Grupo = "2";
            to.Descricao = "Lei n. º 1.201/2000 - Art. 1º, inc. I, alínea a (c/ redação dada pela Lei n. º 1.584/2005)";
            collection.Add(to);

            to = DBTaxOne.CreateObject<ApuracaoGiaTo>();
            to.ID = "02";
            to.Grupo = "2";
            to.Descricao = "Lei n. º 1.201/2000 - Art. 1º, inc. I, alínea b (c/ redação dada pela Lei n. º 1.584/2005)";
            collection.Add(to);

            to = DBTaxOne.CreateObject<ApuracaoGiaTo>();
            to.ID = "03";
            to.Grupo = "2";
            to.Descricao = "Lei n. º 1.173/2000 - Art. 2º, inc. I (c/ redação dada pela Lei n. º 2.084/2009) ";
            collection.Add(to);

            to = DBTaxOne.CreateObject<ApuracaoGiaTo>();
            to.ID = "04";
            to.Grupo = "2";
            to.Descricao = "Lei n. º 1.173/2000 - Art. 2º, inc. II ";
            collection.Add(to);

            to = DBTaxOne.CreateObject<ApuracaoGiaTo>();
            to.ID = "05";
            to.Grupo = "2";
            to.Descricao = "Lei n. º 1.173/2000 - Art. 2º, inc. IV";
            collection.Add(to);

            to = DBTaxOne.CreateObject<ApuracaoGiaTo>();
            to.ID = "06";
            to.Grupo = "2";
            to.Descricao = "Lei n. º 1.173/2000 - Art. 2º, inc. V (c/ redação dada pela Lei n. º 1.443/2004)";
            collection.Add(to);

            to = DBTaxOne.CreateObject<ApuracaoGiaTo>();
            to.ID = "07";
            to.Grupo = "2";
            to.Descricao = "Lei n. º 1.173/2000 - Art. 2º, inc. VI (acrescentada pela Lei n. º 1.189/2000)";
            collection.Add(to);

            to = DBTaxOne.CreateObject<ApuracaoGiaTo>();
            to.ID = "08";
            to.Grupo = "2";
            to.Descricao = "Lei n. º 1.173/2000 - Art. 2º, inc. VIII (c/ redação dada pela Lei n. º 2.393/2010)";
            collection.Add(to);

            to = DBTaxOne.CreateObject<ApuracaoGiaTo>();
            to.ID = "09";
            to.Grupo = "2";
            to.Descricao = "Lei n. º 1.173/2000 - Art. 2º, inc. IX (c/ redação dada pela Lei n. º 1.707/2006)";
            collection.Add(to);

            to = DBTaxOne.CreateObject<ApuracaoGiaTo>();
            to.ID = "10";
            to.Grupo = "2";
            to.Descricao = "Lei n. º 1.173/2000 - Art. 2º, inc. X (c/ redação dada pela Lei n. º 1.707/2006)";
            collection.Add(to);

            to = DBTaxOne.CreateObject<ApuracaoGiaTo>();
            to.ID = "11";
            to.Grupo = "2";
            to.Descricao = "Lei n. º 1.173/2000 - Art. 2º, inc. XI (c/ redação dada pela Lei n. º 1.728/2006)";
            collection.Add(to);

            to = DBTaxOne.CreateObject<ApuracaoGiaTo>();
            to.ID = "12";
            to.Grupo = "2";
            to.Descricao = "Lei n. º 1.173/2000 - Art. 2º, § 1º, inc. I (c/ redação dada pela Lei n. º 1.707/2006)";
            collection.Add(to);

            to = DBTaxOne.CreateObject<ApuracaoGiaTo>();
            to.ID = "13";
            to.Grupo = "2";
            to.Descricao = "Lei n. º 1.173/2000 - Art. 2º, § 1º, inc. II, alínea a (c/ redação dada pela Lei n. º 1.707/2006)";
            collection.Add(to);

            to = DBTaxOne.CreateObject<ApuracaoGiaTo>();
            to.ID = "14";
            to.Grupo = "2";
            to.Descricao = "Lei n. º 1.173/2000 - Art. 2º, § 1º, inc. II, alínea b (c/ redação dada pela Lei n. º 1.707/2006)";
            collection.Add(to);

            to = DBTaxOne.CreateObject<ApuracaoGiaTo>();
            to.ID = "15";
            to.Grupo = "2";
            to.Descricao = "Lei n. º 1.303/2002 - Art. 3º, inc. I";
            collection.Add(to);

            to = DBTaxOne.CreateObject<ApuracaoGiaTo>();
            to.ID = "16";
            to.Grupo = "2";
            to.Descricao = "Lei n. º 1.303/2002 - Art. 3º, inc. II, alínea a";
            collection.Add(to);

            to = DBTaxOne.CreateObject<ApuracaoGiaTo>();
            to.ID = "17";
            to.Grupo = "2";
            to.Descricao = "Lei n. º 1.303/2002 - Art. 3º, inc. II, alínea b";
            collection.Add(to);

            to = DBTaxOne.CreateObject<ApuracaoGiaTo>();
            to.ID = "18";
            to.Grupo = "2";
            to.Descricao = "Lei n. º 1.303/2002 - Art. 3º, inc. II, alínea c";
            collection.Add(to);

            to = DBTaxOne.CreateObject<ApuracaoGiaTo>();
            to.ID = "19";
            to.Grupo = "2";
            to.Descricao = "Lei n. º 1.303/2002 - Art. 3º, inc. III, alínea a";
            collection.Add(to);

            to = DBTaxOne.CreateObject<ApuracaoGiaTo>();
            to.ID = "20";
            to.Grupo = "2";
            to.Descricao = "Lei n. º 1.303/2002 - Art. 3º, inc. III, alínea b";
            collection.Add(to);

            to = DBTaxOne.CreateObject<ApuracaoGiaTo>();
            to.ID = "21";
            to.Grupo = "2";
            to.Descricao = "Lei n. º 1.385/2003 - Art. 4º, inc. II, alínea a (c/ redação dada pela Lei n. º 1.762/2007)";
            collection.Add(to);

            to = DBTaxOne.CreateObject<ApuracaoGiaTo>();
            to.ID = "22";
            to.Grupo = "2";
            to.Descricao = "Lei n. º 1.385/2003 - Art. 4º, inc. II, alínea b";
            collection.Add(to);

            to = DBTaxOne.CreateObject<ApuracaoGiaTo>();
            to.ID = "23";
            to.Grupo = "2";
            to.Descricao = "Lei n. º 1.385/2003 - Art. 4º, inc. II, alínea c (c/ redação dada pela Lei n. º 1.875/2007 e revogada pela Lei n. º 2.172/2009)";
            collection.Add(to);

            to = DBTaxOne.CreateObject<ApuracaoGiaTo>();
            to.ID = "24";
            to.Grupo = "2";
            to.Descricao = "Lei n. º 1.641/2005 - Art. 1º, inciso I";
            collection.Add(to);

            to = DBTaxOne.CreateObject<ApuracaoGiaTo>();
            to.ID = "25";
            to.Grupo = "2";
            to.Descricao = "Lei n. º 1.695/2006 - Art. 3º, inc. I";
            collection.Add(to);

            to = DBTaxOne.CreateObject<ApuracaoGiaTo>();
            to.ID = "26";
            to.Grupo = "2";
            to.Descricao = "Lei n. º 1.695/2006 - Art. 3º, inc. II";
            collection.Add(to);

            to = DBTaxOne.CreateObject<ApuracaoGiaTo>();
            to.ID = "27";
            to.Grupo = "2";
            to.Descricao = "Lei n. º 1.695/2006 - Art. 3º, inc. III";
            collection.Add(to);

            // IDs keep counting up by one across the change of cited law here. ID order therefore
            // reflects position in this list rather than any ordering of the descriptions.
            to = DBTaxOne.CreateObject<ApuracaoGiaTo>();
            to.ID = "28";
            to.Grupo = "2";
            to.Descricao = "Lei n. º 1.532/2004 - Art. 2º, Inc. I, alínea a";
            collection.Add(to);

            to = DBTaxOne.CreateObject<ApuracaoGiaTo>();
            to.ID = "29";
            to.Grupo = "2";
            to.Descricao = "Lei n. º 1.532/2004 - Art. 2º, Inc. I, alínea b";
            collection.Add(to);

            to = DBTaxOne.CreateObject<ApuracaoGiaTo>();
            to.ID = "30";
            to.Grupo = "2";
            to.Descricao = "Lei n. º 1.532/2004 - Art. 2º, Inc. I, alínea c";
            collection.Add(to);

            to = DBTaxOne.CreateObject<ApuracaoGiaTo>();
            to.ID = "31";
            to.Grupo = "2";
            to.Descricao = "Lei n. º 1.532/2004 - Art. 2º, Inc. II, alínea a ";
            collection.Add(to);

            to = DBTaxOne.CreateObject<ApuracaoGiaTo>();
            to.ID = "32";
            to.Grupo = "2";
            to.Descricao = "Lei n. º 1.532/2004 - Art. 2º, Inc. II, alínea b ";
            collection.Add(to);

            to = DBTaxOne.CreateObject<ApuracaoGiaTo>();
            to.ID = "33";
            to.Grupo = "2";
            to.Descricao = "Lei n. º 1.532/2004 - Art. 2º, Inc. II, alínea c ";
            collection.Add(to);

            to = DBTaxOne.CreateObject<ApuracaoGiaTo>();
            to.ID = "34";
            to.Grupo = "2";
            to.Descricao = "Lei n. º 1.532/2004 - Art. 2º, Inc. II, alínea d ";
            collection.Add(to);

            to = DBTaxOne.CreateObject<ApuracaoGiaTo>();
            to.ID = "35";
            to.Grupo = "2";
            to.Descricao = "Lei n. º 1.532/2004 - Art. 2º, Inc. III, alínea a ";
            collection.Add(to);

            to = DBTaxOne.CreateObject<ApuracaoGiaTo>();
            to.ID = "36";
            to.Grupo = "2";
            to.Descricao = "Lei n. º 1.532/2004 - Art. 2º, Inc. III, alínea b ";
            collection.Add(to);

            to = DBTaxOne.CreateObject<ApuracaoGiaTo>();
            to.ID = "37";
            to.Grupo = "2";
            to.Descricao = "Lei n. º 1.532/2004 - Art. 2º, Inc. IV, alínea a ";
            collection.Add(to);

            to = DBTaxOne.CreateObject<ApuracaoGiaTo>();
            to.ID = "38";
            to.Grupo = "2";
            to.Descricao = "Lei n. º 1.532/2004 - Art. 2º, Inc. IV, alínea b ";
            collection.Add(to);

            to = DBTaxOne.CreateObject<ApuracaoGiaTo>();
            to.ID = "39";
            to.Grupo = "2";
            to.Descricao = "Lei n. º 1.532/2004 - Art. 2º, Inc. V, alínea a ";
            collection.Add(to);

            to = DBTaxOne.CreateObject<ApuracaoGiaTo>();
            to.ID = "40";
            to.Grupo = "2";
            to.Descricao = "Lei n. º 1.532/2004 - Art. 2º, Inc. V, alínea b ";
            collection.Add(to);

            to = DBTaxOne.CreateObject<ApuracaoGiaTo>();
            to.ID = "41";
            to.Grupo = "2";
            to.Descricao = "Lei n. º 1.532/2004 - Art. 2º, Inc. VI, alínea a ";
            collection.Add(to);

            to = DBTaxOne.CreateObject<ApuracaoGiaTo>();
            to.ID = "42";
            to.Grupo = "2";
            to.Descricao = "Lei n. º 1.532/2004 - Art. 2º, Inc. VI, alínea b ";
            collection.Add(to);

            to = DBTaxOne.CreateObject<ApuracaoGiaTo>();
            to.ID = "43";
            to.Grupo = "2";
            to.Descricao = "Lei n. º 1.532/2004 - Art. 2º, Inc. VI, alínea c ";
            collection.Add(to);

            to = DBTaxOne.CreateObject<ApuracaoGiaTo>();
            to.ID = "44";
            to.Grupo = "2";
            to.Descricao = "Lei n. º 1.086/1999 - Art. 2º";
            collection.Add(to);

            to = DBTaxOne.CreateObject<ApuracaoGiaTo>();
            to.ID = "45";
            to.Grupo = "2";
            to.Descricao = "Lei n. º 1.095/1999 - Art. 2º";
            collection.Add(to);

            // IDs 46 to 49 return to a law already cited at IDs 21 to 23. In this list, a later
            // row for an earlier law takes the next free ID in its group instead of being placed
            // next to its related rows.
            to = DBTaxOne.CreateObject<ApuracaoGiaTo>();
            to.ID = "46";
            to.Grupo = "2";
            to.Descricao = "Lei n. º 1.385/2003 - Art. 4º, Inc. II, alínea d (acrescentada pela Lei n. º 2.172/2009)";
            collection.Add(to);

            to = DBTaxOne.CreateObject<ApuracaoGiaTo>();
            to.ID = "47";
            to.Grupo = "2";
            to.Descricao = "Lei n. º 1.385/2003 - Art. 4º, Inc. II, alínea e item 1 (acrescentada pela Lei n. º 2.390/2010) ";
            collection.Add(to);

            to = DBTaxOne.CreateObject<ApuracaoGiaTo>();
            to.ID = "48";
            to.Grupo = "2";
            to.Descricao = "Lei n. º 1.385/2003 - Art. 4º, Inc. II, alínea e item 2 (acrescentada pela Lei n. º 2.390/2010)";
            collection.Add(to);

            to = DBTaxOne.CreateObject<ApuracaoGiaTo>();
            to.ID = "49";
            to.Grupo = "2";
            to.Descricao = "Lei n. º 1.385/2003 - Art. 4º, Inc. II, alínea e item 3 (acrescentada pela Lei n. º 2.390/2010)";
            collection.Add(to);

            to = DBTaxOne.CreateObject<ApuracaoGiaTo>();
            to.ID = "50";
            to.Grupo = "2";
            to.Descricao = "Lei n. º 1.201/2000 - Art. 1º, inc. III, alínea a (c/ redação dada pela Lei 1.875/2007)";
            collection.Add(to);

            to = DBTaxOne.CreateObject<ApuracaoGiaTo>();
            to.ID = "51";
            to.Grupo = "2";
            to.Descricao = "Lei n. º 1.201/2000 - Art. 1º, inc. III, alínea b (c/ redação dada pela Lei 1.875/2007)";
            collection.Add(to);

            to = DBTaxOne.CreateObject<ApuracaoGiaTo>();
            to.ID = "52";
            to.Grupo = "2";
            to.Descricao = "Lei n. º 1.349/2002 - Art.1º.";
            collection.Add(to);

            to = DBTaxOne.CreateObject<ApuracaoGiaTo>();
            to.ID = "53";
            to.Grupo = "2";
            to.Descricao = "Lei n. º 1.355/2002 - Art. 9º, inc. III, alínea a. ";
            collection.Add(to);

            to = DBTaxOne.CreateObject<ApuracaoGiaTo>();
            to.ID = "54";
            to.Grupo = "2";
            to.Descricao = "Lei n. º 1.355/2002 - Art. 9º, inc. III, alínea b. ";
            collection.Add(to);

            to = DBTaxOne.CreateObject<ApuracaoGiaTo>();
            to.ID = "55";
            to.Grupo = "2";
            to.Descricao = "Lei n. º 1.400/2003 - Art. 1º. ";
            collection.Add(to);

            to = DBTaxOne.CreateObject<ApuracaoGiaTo>();
            to.ID = "56";
            to.Grupo = "2";
            to.Descricao = "Lei n. º 1.790/2007 - Art. 1º, inc. I, alínea a. ";
            collection.Add(to);

            to = DBTaxOne.CreateObject<ApuracaoGiaTo>();
            to.ID = "57";
            to.Grupo = "2";
            to.Descricao = "Lei n. º 1.790/2007 - Art. 1º, inc. I, alínea b. ";
            collection.Add(to);

            to = DBTaxOne.CreateObject<ApuracaoGiaTo>();
            to.ID = "58";
            to.Grupo = "2";
            to.Descricao = "Lei n. º 1.790/2007 - Art. 1º, inc. II ";
            collection.Add(to);

            to = DBTaxOne.CreateObject<ApuracaoGiaTo>();
            to.ID = "59";
            to.Grupo = "2";
            to.Descricao = "Lei n. º 1.790/2007 - Art. 2º, inc. I. ";
            collection.Add(to);

            to = DBTaxOne.CreateObject<ApuracaoGiaTo>();
            to.ID = "60";
            to.Grupo = "2";
            to.Descricao = "Lei n. º 1.790/2007 - Art. 2º, inc. II. ";
            collection.Add(to);

            // 98 and 99 follow 60 in Grupo "2", so IDs 61 to 97 are unused in this group. A new
            // numbered row can take 61 without clashing with any seeded row.
            to = DBTaxOne.CreateObject<ApuracaoGiaTo>();
            to.ID = "98";
            to.Grupo = "2";
            to.Descricao = "Outros Créditos (Imposto a Recolher inferior a R$ 50,00 a ser transportado para o período seguinte)";
            collection.Add(to);

            // The final row mirrors 99 "Outras" in Grupo "4". Keeping it last preserves the
            // pattern of numbered IDs first, then 98 and 99.
            to = DBTaxOne.CreateObject<ApuracaoGiaTo>();
            to.ID = "99";
            to.Grupo = "2";
            to.Descricao = "Outras";
            collection.Add(to);

            // All 76 objects go to the base in one SaveLines call at the very end. A row created
            // or added to collection after this line is not part of the save.
            SaveLines(collection);
        }

        #endregion
    }
}
