/*
 * Maps a small code table of indirect export uses, holding an Id, a numeric code and a
 * description. It checks the code and description before each insert or update.
 */
using Obberel.DI;
using System;
using System.Data;
using System.Runtime.Remoting;
using System.Text;
using TaxOne.Ecf.UI;

namespace GaldeZa.DI.DeclaracaoExportacoes
{
    public class UtilizacoesDaExportacaoIndireta : TableAdapter
    {
        #region Structure
        public struct Definition
        {
            public static readonly string TableName = "UtilizacoesDaExportacaoIndireta";
        }

        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string Codigo = "Codigo";
            public static readonly string Descricao = "Descricao";
        }

        public struct FieldsDescription
        {
            public static readonly string Id = "ID";
            public static readonly string Codigo = "Código";
            public static readonly string Descricao = "Descrição";
        }
        #endregion

        #region Class
        /// <summary>
        /// One handler serves both add and update, so the same two checks apply to new and changed
        /// rows.
        /// </summary>
        public UtilizacoesDaExportacaoIndireta() : base(Definition.TableName, true)
        {
            OnBeforeAdd += Utilizacao_OnBeforeSave;
            OnBeforeUpdate += Utilizacao_OnBeforeSave;
            OnBeforeRemove += Utilizacao_OnBeforeRemove;
        }


        /// <summary>
        /// Throws on the first rule broken. A Codigo of 0 or below fails before Descricao is looked
        /// at, so Codigo 0 with an empty description reports only the code. Codigo 5 with a null or
        /// empty description reports the description. The exception leaves the handler and reaches
        /// the caller of the add or update.
        /// </summary>
        private void Utilizacao_OnBeforeSave(object sender, TableAdapterEventArgs e)
        {
            if (Codigo <= 0)
            {
                throw new Exception("Informe o código da utilização de exportação indireta.");
            }
            if (string.IsNullOrEmpty(Descricao))
            {
                throw new Exception("Informe a descrição da utilização de exportação indireta.");
            }
        }

        private void Utilizacao_OnBeforeRemove(object sender, TableAdapterEventArgs e)
        {
        }

        /// <summary>
        /// Chains to the parameterless constructor so the validation handlers are attached before
        /// CopyBy copies the source.
        /// </summary>
        public UtilizacoesDaExportacaoIndireta(UtilizacoesDaExportacaoIndireta utilizacao) : this()
        {
            CopyBy(utilizacao);
        }

        #endregion

        #region Fields
        /// <summary>
        /// Id follows the same construction as the other tables' Id fields: type, size 11, the
        /// value (object)0 and two flags.
        /// </summary>
        private readonly TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, (object)0, true, true);
        private readonly TableAdapterField m_Codigo = new TableAdapterField(FieldsName.Codigo, FieldsDescription.Codigo, DbType.Int32);
        private readonly TableAdapterField m_Descricao = new TableAdapterField(FieldsName.Descricao, FieldsDescription.Descricao, 200);
        #endregion

        #region Properties
        public int Id
        {
            get { return m_Id.GetInt32(); }
            set { m_Id.Value = value; }
        }

        public int Codigo
        {
            get { return m_Codigo.GetInt32(); }
            set { m_Codigo.Value = value; }
        }

        public string Descricao
        {
            get { return m_Descricao.GetString(); }
            set { m_Descricao.Value = value; }
        }



        #endregion

    }
}
