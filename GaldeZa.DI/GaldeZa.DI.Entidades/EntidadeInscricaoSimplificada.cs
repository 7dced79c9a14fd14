/*
 * Maps the EntidadeInscricaoSimplificada table onto a TableAdapter that links an entity and a UF
 * to a boolean InscricaoSimplificada flag. Definition holds the table name that the constructor
 * passes to the base class. FieldsName holds the column names and FieldsDescription holds the
 * labels, and each TableAdapterField pairs one of each. The properties go only through those field
 * objects. Every instance, copies included, registers its table with ServicoLogDeRelacao when it
 * is constructed.
 */
using System;
using System.Data;

namespace GaldeZa.DI.Entidades
{
    #region Table define 

    public partial class EntidadeInscricaoSimplificada : Obberel.DI.TableAdapter
    {
        public struct Definition
        {
            public static readonly String TableName = "EntidadeInscricaoSimplificada";
        }

        public struct FieldsName
        {
            public static readonly String Id = "Id";
            public static readonly String EntidadeId = "EntidadeId";
            public static readonly String UF = "UF";
            public static readonly String InscricaoSimplificada = "InscricaoSimplificada";
        }

        /// <summary>
        /// Labels can differ from column names here: EntidadeId is labelled "Entidade", and
        /// InscricaoSimplificada gets a long descriptive label instead of its column name.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly String Id = "Id";
            public static readonly String EntidadeId = "Entidade";
            public static readonly String UF = "UF";
            public static readonly String InscricaoSimplificada = "Inscrição Estadual Simplificada para Apuração do DIFAL";
        }
    }

    #endregion
    
    public partial class EntidadeInscricaoSimplificada : Obberel.DI.TableAdapter
    {
        #region Campos

        private Obberel.DI.TableAdapterField _Id = new Obberel.DI.TableAdapterField
            (FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);

        private Obberel.DI.TableAdapterField _EntidadeId = new Obberel.DI.TableAdapterField
            (FieldsName.EntidadeId, FieldsDescription.EntidadeId, DbType.Int32);

        private Obberel.DI.TableAdapterField _UF = new Obberel.DI.TableAdapterField
            (FieldsName.UF, FieldsDescription.UF, 2);

        private Obberel.DI.TableAdapterField _InscricaoSimplificada = new Obberel.DI.TableAdapterField
            (FieldsName.InscricaoSimplificada, FieldsDescription.InscricaoSimplificada, DbType.Boolean);
        #endregion

        #region Construtores
        public EntidadeInscricaoSimplificada() : base(EntidadeInscricaoSimplificada.Definition.TableName, false)
        {
            LogTables.ServicoLogDeRelacao.CriarTabelaDeLogDaRelacao(this);
        }

        /// <summary>
        /// Chains to this() so the log table is registered before CopyBy copies the source's
        /// values; the type argument is given explicitly.
        /// </summary>
        public EntidadeInscricaoSimplificada(EntidadeInscricaoSimplificada pEntidadeInscricaoSimplificada)
            : this()
        {
            this.CopyBy<EntidadeInscricaoSimplificada>(pEntidadeInscricaoSimplificada);
        }
        #endregion

        #region Metodos de acesso
        public Int32 Id
        {
            get { return _Id.GetInt32(); }
            set { _Id.Value = value; }
        }

        public Int32 EntidadeId
        {
            get { return _EntidadeId.GetInt32(); }
            set { _EntidadeId.Value = value; }
        }

        public string UF
        {
            get { return _UF.GetString(); }
            set { _UF.Value = value; }
        }

        /// <summary>
        /// Reads the stored value through GetBoolean, in line with the DbType.Boolean given to this
        /// field's constructor.
        /// </summary>
        public Boolean InscricaoSimplificada
        {
            get { return _InscricaoSimplificada.GetBoolean(); }
            set { _InscricaoSimplificada.Value = value; }
        }
        #endregion
    }
}
