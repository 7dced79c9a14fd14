/*
 * Maps one DIMPEscrituracao table row to typed properties and holds the child register rows that
 * belong to it. Each column is a TableAdapterField, and each public property reads or writes the
 * value through that field. The child registers start as empty lists or blank single objects, so
 * nothing is null until a loader runs. Loading is explicit: PreencherLinhas loads every register
 * section from DBGaldeZa, and each PreencherRegistroXXXX method reloads one section. Every query
 * is keyed on this record's Id, so Id must be set first.
 */
using FileHelpers;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using GaldeZa.Utilidades;
using GaldeZa.Comum;

namespace GaldeZa.DI.DIMP.Dominio
{
    /// <summary>
    /// Table adapter for the escrituração header; the base constructor is given the table name from
    /// Definition.
    /// </summary>
    public class DIMPEscrituracao : Obberel.DI.TableAdapter
    {
        #region Constructors

        public DIMPEscrituracao() : base(Definition.TableName, false)
        { }

        #endregion

        #region Nested Table structure

        /// <summary>
        /// Holds the table name passed to the base constructor, kept apart from the column names in
        /// FieldsName.
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = "DIMPEscrituracao";
        }

        /// <summary>
        /// Column names, each used once as the first argument of the matching TableAdapterField
        /// below.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string EntidadeId = "EntidadeId";
            public static readonly string DataInicial = "DataInicial";
            public static readonly string DataFinal = "DataFinal";
            public static readonly string CodigoVersao = "CodigoVersao";
            public static readonly string CodigoFinalidade = "CodigoFinalidade";
            public static readonly string UF = "UF";
            public static readonly string CNPJ = "CNPJ";
            public static readonly string RazaoSocial = "RazaoSocial";
            public static readonly string TipoAmbiente = "TipoAmbiente";
            /// <summary>
            /// The constant is named MesValidado, but the column text it holds is "MesValidadoh",
            /// the same spelling as the public property further down.
            /// </summary>
            public static readonly string MesValidado = "MesValidadoh";
            
        }

        /// <summary>
        /// Labels paired with each column name in the field constructors, listed in the same order
        /// as FieldsName.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Código";
            public static readonly string EntidadeId = "Código Entidade";
            public static readonly string DataInicial = "Data Inicial";
            public static readonly string DataFinal = "Data Final";
            public static readonly string CodigoVersao = "Código Versão";
            public static readonly string CodigoFinalidade = "Código Finalidade";
            public static readonly string UF = "UF";
            public static readonly string CNPJ = "CNPJ";
            public static readonly string RazaoSocial = "Razão Social";
            public static readonly string TipoAmbiente = "Tipo Ambiente";
            public static readonly string MesValidado = "Mês Validado";
        }

        #endregion

        #region Fields
        /// <summary>
        /// Id is the only field given arguments beyond name, description and type: 11, a default of
        /// (object)0 and two true flags.
        /// </summary>
        private readonly Obberel.DI.TableAdapterField _Id = new Obberel.DI.TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, (object)0, true, true);
        private readonly Obberel.DI.TableAdapterField _EntidadeId = new Obberel.DI.TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, DbType.Int32);
        private readonly Obberel.DI.TableAdapterField _DataInicial = new Obberel.DI.TableAdapterField(FieldsName.DataInicial, FieldsDescription.DataInicial, DbType.DateTime);
        private readonly Obberel.DI.TableAdapterField _DataFinal = new Obberel.DI.TableAdapterField(FieldsName.DataFinal, FieldsDescription.DataFinal, DbType.DateTime);
        /// <summary>
        /// Fields built with a number instead of a DbType are read back through GetString.
        /// </summary>
        private readonly Obberel.DI.TableAdapterField _CodigoVersao = new Obberel.DI.TableAdapterField(FieldsName.CodigoVersao, FieldsDescription.CodigoVersao, 2);
        private readonly Obberel.DI.TableAdapterField _CodigoFinalidade = new Obberel.DI.TableAdapterField(FieldsName.CodigoFinalidade, FieldsDescription.CodigoFinalidade, DbType.Int32);
        private readonly Obberel.DI.TableAdapterField _UF = new Obberel.DI.TableAdapterField(FieldsName.UF, FieldsDescription.UF, 2);
        private readonly Obberel.DI.TableAdapterField _CNPJ = new Obberel.DI.TableAdapterField(FieldsName.CNPJ, FieldsDescription.CNPJ, 14);
        private readonly Obberel.DI.TableAdapterField _RazaoSocial = new Obberel.DI.TableAdapterField(FieldsName.RazaoSocial, FieldsDescription.RazaoSocial, 200);
        private readonly Obberel.DI.TableAdapterField _TipoAmbiente = new Obberel.DI.TableAdapterField(FieldsName.TipoAmbiente, FieldsDescription.TipoAmbiente, DbType.Int32);
        private readonly Obberel.DI.TableAdapterField _MesValidado = new Obberel.DI.TableAdapterField(FieldsName.MesValidado, FieldsDescription.MesValidado, 7);

        #endregion

        #region Properties

        /// <summary>
        /// Every child collection starts empty rather than null, so code that walks them before any
        /// loader runs sees no rows instead of failing.
        /// </summary>
        public List<DIMPRegistro0002> DIMPRegistros0002 { get; set; } = new List<DIMPRegistro0002>();
        /// <summary>
        /// The single-row registers 0005 and 0700 start as blank new instances; loading keeps them
        /// non-null the same way.
        /// </summary>
        public DIMPRegistro0005 DIMPRegistro0005 { get; set; } = new DIMPRegistro0005();
        public List<DIMPRegistro0100> DIMPRegistros0100 { get; set; } = new List<DIMPRegistro0100>();
        public List<DIMPRegistro0200> DIMPRegistros0200 { get; set; } = new List<DIMPRegistro0200>();
        public List<DIMPRegistro0300> DIMPRegistros0300 { get; set; } = new List<DIMPRegistro0300>();
        public List<DIMPRegistro0600> DIMPRegistros0600 { get; set; } = new List<DIMPRegistro0600>();
        public DIMPRegistro0700 DIMPRegistro0700 { get; set; } = new DIMPRegistro0700();
        public List<DIMPRegistro1100> DIMPRegistros1100 { get; set; } = new List<DIMPRegistro1100>();
        public List<DIMPRegistro1200> DIMPRegistros1200 { get; set; } = new List<DIMPRegistro1200>();
        public List<DIMPRegistro1500> DIMPRegistros1500 { get; set; } = new List<DIMPRegistro1500>();
        public List<DIMPRegistro1600> DIMPRegistros1600 { get; set; } = new List<DIMPRegistro1600>();

        /// <summary>
        /// Each property stores nothing itself; get and set go straight to the field object, which
        /// holds the value for the adapter.
        /// </summary>
        public int Id { get => _Id.GetInt32(); set => _Id.Value = value; }
        public int EntidadeId { get => _EntidadeId.GetInt32(); set => _EntidadeId.Value = value; }
        public DateTime DataInicial { get => _DataInicial.GetDateTime(); set => _DataInicial.Value = value; }
        public DateTime DataFinal { get => _DataFinal.GetDateTime(); set => _DataFinal.Value = value; }
        public string CodigoVersao { get => _CodigoVersao.GetString(); set => _CodigoVersao.Value = value; }
        public int CodigoFinalidade { get => _CodigoFinalidade.GetInt32(); set => _CodigoFinalidade.Value = value; }
        public string UF { get => _UF.GetString(); set => _UF.Value = value; }
        public string CNPJ { get => _CNPJ.GetString(); set => _CNPJ.Value = value; }
        public string RazaoSocial { get => _RazaoSocial.GetString(); set => _RazaoSocial.Value = value; }
        public int TipoAmbiente { get => _TipoAmbiente.GetInt32(); set => _TipoAmbiente.Value = value; }
        /// <summary>
        /// The property name matches the column text "MesValidadoh" held in FieldsName.MesValidado.
        /// </summary>
        public string MesValidadoh { get => _MesValidado.GetString(); set => _MesValidado.Value = value; }

        #endregion

        /// <summary>
        /// Loads every register section for this escrituração by passing this record's Id and each
        /// child type's DIMPEscrituracaoId column name to DBGaldeZa.GetAll. Each assignment
        /// replaces the previous list, so calling it twice does not duplicate rows. Registers 0100,
        /// 0200, 1100 and 1200 also load their own nested rows; 0002, 0300, 0600, 1500 and 1600
        /// load only their own rows.
        /// </summary>
        public void PreencherLinhas()
        {
            // Id must already hold this escrituração's key, because it is the value every child
            // query is keyed on.
            DIMPRegistros0002 = DBGaldeZa.GetAll<DIMPRegistro0002>(Id, DIMPRegistro0002.FieldsName.DIMPEscrituracaoId).ToList();
            // Only the first returned row is kept; with none, a blank instance is stored so
            // DIMPRegistro0005 is never null after loading. The type is written with its namespace
            // because a property of the same name is in scope here.
            DIMPRegistro0005 = DBGaldeZa.GetAll<DIMPRegistro0005>(Id, GaldeZa.DI.DIMP.Dominio.DIMPRegistro0005.FieldsName.DIMPEscrituracaoId).FirstOrDefault() ?? new DIMPRegistro0005();
            DIMPRegistros0100 = DBGaldeZa.GetAll<DIMPRegistro0100>(Id, DIMPRegistro0100.FieldsName.DIMPEscrituracaoId).ToList();
            // Each 0100 row then loads its own nested rows through its PreencherLinhas, so the
            // whole tree is filled after this loop.
            DIMPRegistros0100.ForEach(c =>
            {
                c.PreencherLinhas();
            });
            DIMPRegistros0200 = DBGaldeZa.GetAll<DIMPRegistro0200>(Id, DIMPRegistro0200.FieldsName.DIMPEscrituracaoId).ToList();
            DIMPRegistros0200.ForEach(c =>
            {
                c.PreencherLinhas();
            });
            DIMPRegistros0300 = DBGaldeZa.GetAll<DIMPRegistro0300>(Id, DIMPRegistro0300.FieldsName.DIMPEscrituracaoId).ToList();
            DIMPRegistros0600 = DBGaldeZa.GetAll<DIMPRegistro0600>(Id, DIMPRegistro0600.FieldsName.DIMPEscrituracaoId).ToList();
            // Same rule as 0005: first row or a blank instance, never null.
            DIMPRegistro0700 = DBGaldeZa.GetAll<DIMPRegistro0700>(Id, GaldeZa.DI.DIMP.Dominio.DIMPRegistro0700.FieldsName.DIMPEscrituracaoId).FirstOrDefault() ?? new DIMPRegistro0700();
            DIMPRegistros1100 = DBGaldeZa.GetAll<DIMPRegistro1100>(Id, DIMPRegistro1100.FieldsName.DIMPEscrituracaoId).ToList();
            DIMPRegistros1100.ForEach(c =>
            {
                c.PreencherLinhas();
            });
            DIMPRegistros1200 = DBGaldeZa.GetAll<DIMPRegistro1200>(Id, DIMPRegistro1200.FieldsName.DIMPEscrituracaoId).ToList();
            DIMPRegistros1200.ForEach(c =>
            {
                c.PreencherLinhas();
            });
            DIMPRegistros1500 = DBGaldeZa.GetAll<DIMPRegistro1500>(Id, DIMPRegistro1500.FieldsName.DIMPEscrituracaoId).ToList();
            DIMPRegistros1600 = DBGaldeZa.GetAll<DIMPRegistro1600>(Id, DIMPRegistro1600.FieldsName.DIMPEscrituracaoId).ToList();
        }
        /// <summary>
        /// Reloads only the 0002 list; each PreencherRegistro method repeats one section of
        /// PreencherLinhas, so a change to a query belongs in both places.
        /// </summary>
        public void PreencherRegistro0002()
        {
            DIMPRegistros0002 = DBGaldeZa.GetAll<DIMPRegistro0002>(Id, DIMPRegistro0002.FieldsName.DIMPEscrituracaoId).ToList();
        }

        public void PreencherRegistro0005()
        {
            // Keeps the first-row-or-blank rule of PreencherLinhas for the single 0005 register.
            DIMPRegistro0005 = DBGaldeZa.GetAll<DIMPRegistro0005>(Id, GaldeZa.DI.DIMP.Dominio.DIMPRegistro0005.FieldsName.DIMPEscrituracaoId).FirstOrDefault() ?? new DIMPRegistro0005();
        }

        /// <summary>
        /// Reloads 0100 together with each row's nested rows, as in PreencherLinhas.
        /// </summary>
        public void PreencherRegistro0100()
        {
            DIMPRegistros0100 = DBGaldeZa.GetAll<DIMPRegistro0100>(Id, DIMPRegistro0100.FieldsName.DIMPEscrituracaoId).ToList();
            DIMPRegistros0100.ForEach(c =>
            {
                c.PreencherLinhas();
            });
        }
        /// <summary>
        /// Reloads 0200 and then each row's nested rows.
        /// </summary>
        public void PreencherRegistro0200()
        {
            DIMPRegistros0200 = DBGaldeZa.GetAll<DIMPRegistro0200>(Id, DIMPRegistro0200.FieldsName.DIMPEscrituracaoId).ToList();
            DIMPRegistros0200.ForEach(c =>
            {
                c.PreencherLinhas();
            });
        }
        /// <summary>
        /// Only the 0300 rows are reloaded; no nested load follows.
        /// </summary>
        public void PreencherRegistro0300()
        {
            DIMPRegistros0300 = DBGaldeZa.GetAll<DIMPRegistro0300>(Id, DIMPRegistro0300.FieldsName.DIMPEscrituracaoId).ToList();
        }
        public void PreencherRegistro0600()
        {
            DIMPRegistros0600 = DBGaldeZa.GetAll<DIMPRegistro0600>(Id, DIMPRegistro0600.FieldsName.DIMPEscrituracaoId).ToList();
        }
        /// <summary>
        /// Single 0700 register: first row or a blank instance.
        /// </summary>
        public void PreencherRegistro0700()
        {
            DIMPRegistro0700 = DBGaldeZa.GetAll<DIMPRegistro0700>(Id, GaldeZa.DI.DIMP.Dominio.DIMPRegistro0700.FieldsName.DIMPEscrituracaoId).FirstOrDefault() ?? new DIMPRegistro0700();
        }

        /// <summary>
        /// Reloads 1100 and each row's nested rows.
        /// </summary>
        public void PreencherRegistro1100()
        {
            DIMPRegistros1100 = DBGaldeZa.GetAll<DIMPRegistro1100>(Id, DIMPRegistro1100.FieldsName.DIMPEscrituracaoId).ToList();
            DIMPRegistros1100.ForEach(c =>
            {
                c.PreencherLinhas();
            });
        }
        /// <summary>
        /// Reloads 1200 and each row's nested rows.
        /// </summary>
        public void PreencherRegistro1200()
        {
            DIMPRegistros1200 = DBGaldeZa.GetAll<DIMPRegistro1200>(Id, DIMPRegistro1200.FieldsName.DIMPEscrituracaoId).ToList();
            DIMPRegistros1200.ForEach(c =>
            {
                c.PreencherLinhas();
            });
        }
        /// <summary>
        /// Flat reload of the 1500 rows, with no nested step.
        /// </summary>
        public void PreencherRegistro1500()
        {
            DIMPRegistros1500 = DBGaldeZa.GetAll<DIMPRegistro1500>(Id, DIMPRegistro1500.FieldsName.DIMPEscrituracaoId).ToList();
        }
        /// <summary>
        /// Flat reload of the 1600 rows, with no nested step.
        /// </summary>
        public void PreencherRegistro1600()
        {
            DIMPRegistros1600 = DBGaldeZa.GetAll<DIMPRegistro1600>(Id, DIMPRegistro1600.FieldsName.DIMPEscrituracaoId).ToList();
        }
    }
}
