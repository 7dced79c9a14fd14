/*
 * Holds one row of the ControleDeExportacaoIndireta table as four typed properties, each reading
 * and writing its own TableAdapterField. The constructor attaches one validation handler to both
 * the add and update events, so the same checks run before either save path. The remove handler is
 * attached but has no body. The copy constructor chains to the default constructor, so the
 * handlers are in place before CopyBy is called with the source.
 */
using System;
using System.Data;
using Obberel.DI;

namespace GaldeZa.DI.DeclaracaoExportacoes
{
    public class ControleDeExportacaoIndireta : TableAdapter
    {
        public struct Definition
        {
            public static readonly string TableName = "ControleDeExportacaoIndireta";
        }

        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string Codigo = "Codigo";
            public static readonly string Descricao = "Descricao";
            public static readonly string QtdDias = "QtdDias";
        }

        public struct FieldsDescription
        {
            public static readonly string Id = "ID";
            public static readonly string Codigo = "Código";
            public static readonly string Descricao = "Descrição";
            public static readonly string QtdDias = "Qtd. Dias";
        }

        private readonly TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, (object) 0, true, true);
        private readonly TableAdapterField m_Codigo = new TableAdapterField(FieldsName.Codigo, FieldsDescription.Codigo, DbType.Int32);
        private readonly TableAdapterField m_Descricao = new TableAdapterField(FieldsName.Descricao, FieldsDescription.Descricao, 200);
        private readonly TableAdapterField m_QtdDias = new TableAdapterField(FieldsName.QtdDias, FieldsDescription.QtdDias, DbType.Int32);

        /// <summary>
        /// Each instance subscribes its own handlers here, and the copy constructor relies on
        /// chaining to this constructor to get them.
        /// </summary>
        public ControleDeExportacaoIndireta() : base(Definition.TableName, true)
        {
            OnBeforeAdd += Controle_OnBeforeSave;
            OnBeforeUpdate += Controle_OnBeforeSave;
            OnBeforeRemove += Controle_OnBeforeRemove;
        }

        /// <summary>
        /// The checks run in order and the first failure throws, so the caller sees only one
        /// message even when several fields are wrong.
        /// </summary>
        private void Controle_OnBeforeSave(object sender, TableAdapterEventArgs e)
        {
            // Zero counts as missing, so a code must be at least 1.
            if (Codigo <= 0)
            {
                throw new Exception("Informe o código do controle de exportação indireta.");
            }

            // Null or empty is rejected, but a description made only of spaces passes.
            if (string.IsNullOrEmpty(Descricao))
            {
                throw new Exception("Informe a descrição do controle de exportação indireta.");
            }

            // Zero days is accepted; only a negative value such as -1 throws.
            if (QtdDias < 0)
            {
                throw new Exception("Informe a quantidade de dias do controle de exportação indireta.");
            }
        }

        private void Controle_OnBeforeRemove(object sender, TableAdapterEventArgs e)
        {
        }

        /// <summary>
        /// The source is applied after this() has run, so the copy carries the same save checks as
        /// a new instance.
        /// </summary>
        public ControleDeExportacaoIndireta(ControleDeExportacaoIndireta controle) : this()
        {
            CopyBy(controle);
        }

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

        public int QtdDias
        {
            get { return m_QtdDias.GetInt32(); }
            set { m_QtdDias.Value = value; }
        }
    }
}
