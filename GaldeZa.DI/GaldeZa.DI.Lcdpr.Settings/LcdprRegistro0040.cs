/*
 * Maps one row of the LcdprRegistro0040 table onto typed properties and keeps a list of
 * LcdprRegistro0045 child rows in step with it. Each column is a private TableAdapterField, and
 * its public property reads and writes that field's value. Handlers wired in the constructor react
 * to the base TableAdapter's lifecycle events. After a select, the children are reloaded by this
 * row's ID. After an add or update, every child is stamped with that ID and saved. After a remove,
 * every child is marked for removal and saved.
 */
using System;
using Obberel.DI;
using System.Collections.Generic;

namespace GaldeZa.DI.Lcdpr.Settings
{
    /// <summary>
    /// Has an ordinary column set plus a child list that the event handlers below manage, so saving
    /// or removing this row also touches the rows in lcdprRegistro0045.
    /// </summary>
    public class LcdprRegistro0040 : TableAdapter
    {
        /// <summary>
        /// TableName is the only member, and the constructor passes it to the base TableAdapter.
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = "LcdprRegistro0040";
        }
        /// <summary>
        /// Column names passed as the first argument to each TableAdapterField below; a renamed
        /// entry changes the column this class binds to.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string ID = "ID";
            public static readonly string LcprPeriodoId = "LcprPeriodoId";
            public static readonly string LcdprImovelId = "LcdprImovelId";
            public static readonly string Pais = "Pais";
            public static readonly string Moeda = "Moeda";
            public static readonly string Cafir = "Cafir";
            public static readonly string Caepf = "Caepf";
            public static readonly string Ie = "Ie";
            public static readonly string NomeImovel = "NomeImovel";
            public static readonly string Endereco = "Endereco";
            public static readonly string Numero = "Numero";
            public static readonly string Complemento = "Complemento";
            public static readonly string Bairro = "Bairro";
            public static readonly string Uf = "Uf";
            public static readonly string CodMunicipio = "CodMunicipio";
            public static readonly string Cep = "Cep";
            public static readonly string TipoExploracao = "TipoExploracao";
            public static readonly string Percentual = "Percentual";
        }
        /// <summary>
        /// Descriptions passed as the second argument to each TableAdapterField; several differ
        /// from the column name, such as LcdprImovelId, Ie and Percentual.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string ID = "ID";
            public static readonly string LcprPeriodoId = "LcprPeriodoId";
            public static readonly string LcdprImovelId = "Código do Imóvel no LCDPR";
            public static readonly string Pais = "País Brasil";
            public static readonly string Moeda = "Moeda";
            public static readonly string Cafir = "Cafir";
            public static readonly string Caepf = "Caepf";
            public static readonly string Ie = "Inscrição Estadual";
            public static readonly string NomeImovel = "Nome do Imóvel";
            public static readonly string Endereco = "Endereço do Imóvel";
            public static readonly string Numero = "Número";
            public static readonly string Complemento = "Complemento";
            public static readonly string Bairro = "Bairro/Distrito";
            public static readonly string Uf = "Unidade Federativa";
            public static readonly string CodMunicipio = "Código do Município";
            public static readonly string Cep = "Cep";
            public static readonly string TipoExploracao = "Tipo de Exploração do Imóvel";
            public static readonly string Percentual = "Participação em percentual na exploração do Imóvel";
        }


        /// <summary>
        /// Only m_ID receives the extra arguments 11, 0, true, true. Its value is also the key
        /// written into each child row's LcprPeriodoId by the save handler and used by
        /// LoadLcdprRegistro0045.
        /// </summary>
        private TableAdapterField m_ID = new TableAdapterField(FieldsName.ID, FieldsDescription.ID, System.Data.DbType.Int32, 11, 0, true, true);                                                     
        private TableAdapterField m_LcprPeriodoId = new TableAdapterField(FieldsName.LcprPeriodoId, FieldsDescription.LcprPeriodoId, System.Data.DbType.Int32);                                        
        private TableAdapterField m_LcdprImovelId = new TableAdapterField(FieldsName.LcdprImovelId, FieldsDescription.LcdprImovelId, System.Data.DbType.Int32);                                        
        /// <summary>
        /// Fields built with a plain number as the third argument, from here through m_Cep, are the
        /// ones whose properties read back through GetString.
        /// </summary>
        private TableAdapterField m_Pais = new TableAdapterField(FieldsName.Pais, FieldsDescription.Pais, 2);                                                             
        private TableAdapterField m_Moeda = new TableAdapterField(FieldsName.Moeda, FieldsDescription.Moeda, 3);                                                          
        private TableAdapterField m_Cafir = new TableAdapterField(FieldsName.Cafir, FieldsDescription.Cafir, 20);                                                          
        private TableAdapterField m_Caepf = new TableAdapterField(FieldsName.Caepf, FieldsDescription.Caepf, 20);                                                          
        private TableAdapterField m_Ie = new TableAdapterField(FieldsName.Ie, FieldsDescription.Ie, 20);                                                                  
        private TableAdapterField m_NomeImovel = new TableAdapterField(FieldsName.NomeImovel, FieldsDescription.NomeImovel, 50);                                             
        private TableAdapterField m_Endereco = new TableAdapterField(FieldsName.Endereco, FieldsDescription.Endereco, 150);                                                
        private TableAdapterField m_Numero = new TableAdapterField(FieldsName.Numero, FieldsDescription.Numero, 6);                                                       
        private TableAdapterField m_Complemento = new TableAdapterField(FieldsName.Complemento, FieldsDescription.Complemento, 50);                                          
        private TableAdapterField m_Bairro = new TableAdapterField(FieldsName.Bairro, FieldsDescription.Bairro, 50);                                                       
        private TableAdapterField m_Uf = new TableAdapterField(FieldsName.Uf, FieldsDescription.Uf, 2);                                                                    
        private TableAdapterField m_CodMunicipio = new TableAdapterField(FieldsName.CodMunicipio, FieldsDescription.CodMunicipio, 15);                                      
        private TableAdapterField m_Cep = new TableAdapterField(FieldsName.Cep, FieldsDescription.Cep, 10);                                                                
        private TableAdapterField m_TipoExploracao = new TableAdapterField(FieldsName.TipoExploracao, FieldsDescription.TipoExploracao, System.Data.DbType.Int32);                                    
        /// <summary>
        /// Percentual is the only field given two extra numbers, 19 and 2, after its DbType.
        /// </summary>
        private TableAdapterField m_Percentual = new TableAdapterField(FieldsName.Percentual, FieldsDescription.Percentual, System.Data.DbType.Decimal, 19, 2);                                       

      

        /// <summary>
        /// The list is created here so the remove and save handlers always have a list to work on,
        /// even if no select has run.
        /// </summary>
        public LcdprRegistro0040() : base(Definition.TableName, false)
        {
            OnAfterSelect += Lcdpr_OnAfterSelect;
            OnAfterRemove += Lcdpr_OnAfterRemove;
            // Update and add share one handler, so children are stamped and saved the same way
            // whether this row is new or already existed.
            OnAfterUpdate += Lcdpr_OnAfterSave;
            OnAfterAdd += Lcdpr_OnAfterSave;
            lcdprRegistro0045 = new List<LcdprRegistro0045>();
        }

        /// <summary>
        /// Sets the remove state on the whole child list first and then hands the list to
        /// SaveLines. The order matters because SaveLines is given the list only after the state
        /// has been set.
        /// </summary>
        private void Lcdpr_OnAfterRemove(object sender, TableAdapterEventArgs e) 
        {
            lcdprRegistro0045.SetState(eState.blnRemove);
            SaveLines(lcdprRegistro0045);
        }

        /// <summary>
        /// Runs after the base add or update, so ID holds whatever value the base left at that
        /// point. Every child is stamped with it before the list is saved.
        /// </summary>
        private void Lcdpr_OnAfterSave(object sender, TableAdapterEventArgs e)
        {
            lcdprRegistro0045.ForEach(c =>
            {
                // The child's LcprPeriodoId takes this row's ID, not this row's own LcprPeriodoId.
                // For example, if ID is 7, every child gets LcprPeriodoId 7, and
                // LoadLcdprRegistro0045 later filters on that same 7.
                c.LcprPeriodoId = ID;
            });
            SaveLines(lcdprRegistro0045);
        }

        /// <summary>
        /// Fires each time the base finishes a select, so the child list always matches the ID just
        /// read.
        /// </summary>
        private void Lcdpr_OnAfterSelect(object Sender, TableAdapterEventArgs e)
        {
            LoadLcdprRegistro0045();
        }

        /// <summary>
        /// Set by the base TableAdapter on load and read by the save handler to link children;
        /// writing it by hand changes which children are loaded and stamped next.
        /// </summary>
        public Int32 ID
        {
            get { return m_ID.GetInt32(); }
            set { m_ID.Value = value; }
        }

        public Int32 LcprPeriodoId
        {
            get { return m_LcprPeriodoId.GetInt32(); }
            set { m_LcprPeriodoId.Value = value; }
        }

        public Int32 LcdprImovelId
        {
            get { return m_LcdprImovelId.GetInt32(); }
            set { m_LcdprImovelId.Value = value; }
        }

        public string Pais
        {
            get { return m_Pais.GetString(); }
            set { m_Pais.Value = value; }
        }

        public string Moeda
        {
            get { return m_Moeda.GetString(); }
            set { m_Moeda.Value = value; }
        }

        public string Cafir
        {
            get { return m_Cafir.GetString(); }
            set { m_Cafir.Value = value; }
        }

        public string Caepf
        {
            get { return m_Caepf.GetString(); }
            set { m_Caepf.Value = value; }
        }

        public string Ie
        {
            get { return m_Ie.GetString(); }
            set { m_Ie.Value = value; }
        }

        public string NomeImovel
        {
            get { return m_NomeImovel.GetString(); }
            set { m_NomeImovel.Value = value; }
        }

        public string Endereco
        {
            get { return m_Endereco.GetString(); }
            set { m_Endereco.Value = value; }
        }

        public string Numero
        {
            get { return m_Numero.GetString(); }
            set { m_Numero.Value = value; }
        }

        public string Complemento
        {
            get { return m_Complemento.GetString(); }
            set { m_Complemento.Value = value; }
        }

        public string Bairro
        {
            get { return m_Bairro.GetString(); }
            set { m_Bairro.Value = value; }
        }

        public string Uf
        {
            get { return m_Uf.GetString(); }
            set { m_Uf.Value = value; }
        }

        public string CodMunicipio
        {
            get { return m_CodMunicipio.GetString(); }
            set { m_CodMunicipio.Value = value; }
        }

        public string Cep
        {
            get { return m_Cep.GetString(); }
            set { m_Cep.Value = value; }
        }

        /// <summary>
        /// Backed by the only field declared with extra numbers after DbType.Decimal.
        /// </summary>
        public decimal Percentual
        {
            get { return m_Percentual.GetDecimal(); }
            set { m_Percentual.Value = value; }
        }

        public Int32 TipoExploracao
        {
            get { return m_TipoExploracao.GetInt32(); }
            set { m_TipoExploracao.Value = value; }
        }

        /// <summary>
        /// Replaces the list reference with the rows whose LcdprRegistro0045 LcprPeriodoId column
        /// equals this ID. Children that were added to the old list but never saved are dropped.
        /// </summary>
        public void LoadLcdprRegistro0045()
        {
            lcdprRegistro0045 = DBTaxOne.GetAll<LcdprRegistro0045>(new KeyValuePair<string, object>(LcdprRegistro0045.FieldsName.LcprPeriodoId, ID));
        }
        /// <summary>
        /// Publicly settable. The save and remove handlers work on whatever list is assigned here
        /// at the moment the event fires.
        /// </summary>
        public List<LcdprRegistro0045> lcdprRegistro0045 { get; set; }



      
    }
}
