using Obberel.DI;
using System;
using System.Data;
using TaxOne.Tipos;

namespace GaldeZa.DI.Entidades
{
    /// <summary>
    /// Links a participation partnership (Entidade) to its ostensive entity (EntidadeOstensiva).
    /// </summary>
    public class SociedadeEmContaDeParticipacao : TableAdapter
    {
        private TableAdapterField m_Entidade = new TableAdapterField(FieldsName.Entidade, FieldsDescription.Entidade, DbType.Int32, 11, 0, true);
        private TableAdapterField m_EntidadeOstensiva = new TableAdapterField(FieldsName.EntidadeOstensiva, FieldsDescription.EntidadeOstensiva, DbType.Int32);

        public SociedadeEmContaDeParticipacao() : base(nameof(SociedadeEmContaDeParticipacao))
        {

        }

        /// <summary>
        /// Calls this() first so the table name and fields exist before CopyBy fills them from the
        /// source.
        /// </summary>
        public SociedadeEmContaDeParticipacao(SociedadeEmContaDeParticipacao pSociedadeEmContaDeParticipacao):this()
        {
            CopyBy(pSociedadeEmContaDeParticipacao);
        }

        /// <summary>
        /// Id da Entidade (Identificador interno dado pelo marcador da scp)
        /// </summary>
        public int Entidade
        {
            get
            {
                return m_Entidade.GetInt32();
            }
            set
            {
                m_Entidade.Value = value;
            }
        }

        /// <summary>
        /// Id da Entidade Ostensiva (Identificador interno dado pelo marcador da entidade ostensiva)
        /// </summary>
        public int EntidadeOstensiva
        {
            get
            {
                return m_EntidadeOstensiva.GetInt32();
            }
            set
            {
                m_EntidadeOstensiva.Value = value;
            }
        }

        /// <summary>
        /// Retorn a Entidade (Parceria de Negócios)
        /// </summary>
        /// <returns>Instância da entidade (Parceria de Negócios) caso venha a encontrar um registro no SAP</returns>
        public Entidade GetEntidade()
        {
            // Returns null when no Entidade row has this id, so callers must check before use.
            var Entidade = DBTaxOne.CreateObject<Entidade>();
            Entidade.ID = this.Entidade;

            if(!Entidade.GetByKey())
            {
                return null;
            }

            return Entidade;
        }

        /// <summary>
        /// Verifica se a scp informada já não existe em outra entidade ostensiva, seja como sociedade em contra de participação ou outra entidade ostensiva
        /// </summary>
        /// <returns>Se encontrar um sociedade em conta de participação, retonra TRUE, caso contrario retorna FALSE</returns>
        public bool ExisteScpEmOutraEntidade()
        {
            SociedadeEmContaDeParticipacao SociedadeEmContaDeParticipacao = DBTaxOne.CreateObject<SociedadeEmContaDeParticipacao>();
            SociedadeEmContaDeParticipacao.Entidade = this.Entidade;

            if(!SociedadeEmContaDeParticipacao.GetByKey())
            {
                // An SCP that has not been stored yet is not a conflict.
                return false;
            }

            // A stored link to the same EntidadeOstensiva is not a conflict, so saving an existing
            // link again returns false.
            return SociedadeEmContaDeParticipacao.EntidadeOstensiva != this.EntidadeOstensiva;
        }

        /// <summary>
        /// Armazena o nome dos campos da tabela
        /// </summary>
        public struct FieldsName
        {
            /// <summary>
            /// nameof keeps the stored column names equal to the property names. Renaming a
            /// property renames the column.
            /// </summary>
            public static readonly string Entidade = nameof(Entidade);
            public static readonly string EntidadeOstensiva = nameof(EntidadeOstensiva);
        }

        /// <summary>
        /// Armazena a descrição dos campos da tabela
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Entidade = "Entidade";
            public static readonly string EntidadeOstensiva = "Entidade Ostensiva";
        }
    }
}
