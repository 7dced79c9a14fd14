/*
 * Maps the automatic additional-information settings onto a TableAdapter. Each column is a private
 * TableAdapterField built from its column name and a label, and each public property reads and
 * writes that field's Value. The column names come from FieldsName and the table name from
 * Definition, which the constructor hands to the base class. The filter columns (CodCFOP, CodCST,
 * CodNCM, AgrupadorE115) are plain text, and this class does no matching of its own.
 */
using System.Data;
using Obberel.DI;

namespace GaldeZa.DI.Apuracao.InormacoesAdicionais
{
    /// <summary>
    /// Configuração, por entidade, das informações adicionais da apuração (E115) que o encerramento gera sozinho:
    /// o código e a descrição da informação e o filtro dos movimentos somados (CFOP, CST, NCM, agrupador do E115),
    /// para um CNPJ ou, vazio, para todos os estabelecimentos.
    /// </summary>
    public class ApuracaoPeriodoInfAdicionalAutomatico : TableAdapter
    {
        public struct Definition
        {
            public static readonly string TableName = "ApuracaoPeriodoInfAdicionalAutomatico";
        }

        /// <summary>
        /// Each name is built with nameof on itself, so a column is named exactly like its member.
        /// Renaming a member here renames the column the adapter looks for.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = nameof(Id);
            public static readonly string EntidadeId = nameof(EntidadeId);
            public static readonly string Cnpj = nameof(Cnpj);
            public static readonly string CodInfAdicional = nameof(CodInfAdicional);
            public static readonly string Descricao = nameof(Descricao);
            public static readonly string DescComplementar = nameof(DescComplementar);
            public static readonly string CodCFOP = nameof(CodCFOP);
            public static readonly string CodCST = nameof(CodCST);
            public static readonly string CodNCM = nameof(CodNCM);
            public static readonly string AgrupadorE115 = nameof(AgrupadorE115);
        }

        /// <summary>
        /// Id is the only field in this class built with the integer key form (11, 0, true, true);
        /// EntidadeId passes only DbType.Int32.
        /// </summary>
        private readonly TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, "Id", DbType.Int32, 11, 0, true, true);
        private readonly TableAdapterField m_EntidadeId = new TableAdapterField(FieldsName.EntidadeId, "Entidade", DbType.Int32);
        private readonly TableAdapterField m_Cnpj = new TableAdapterField(FieldsName.Cnpj, "CNPJ", 20);
        private readonly TableAdapterField m_CodInfAdicional = new TableAdapterField(FieldsName.CodInfAdicional, "Cod. Inf. Adicional", 200);
        private readonly TableAdapterField m_Descricao = new TableAdapterField(FieldsName.Descricao, "Desc. Inf. Adicional", 500);
        private readonly TableAdapterField m_DescComplementar = new TableAdapterField(FieldsName.DescComplementar, "Complemento", 500);
        private readonly TableAdapterField m_CodCFOP = new TableAdapterField(FieldsName.CodCFOP, "CFOP", 10);
        /// <summary>
        /// CodCST is the narrowest text column here, with 3 after its label against 10 for CFOP and
        /// NCM.
        /// </summary>
        private readonly TableAdapterField m_CodCST = new TableAdapterField(FieldsName.CodCST, "CST ICMS", 3);
        private readonly TableAdapterField m_CodNCM = new TableAdapterField(FieldsName.CodNCM, "NCM", 10);
        private readonly TableAdapterField m_AgrupadorE115 = new TableAdapterField(FieldsName.AgrupadorE115, "Agrupador E115", 50);

        public ApuracaoPeriodoInfAdicionalAutomatico() : base(Definition.TableName)
        {
        }

        /// <summary>
        /// Each getter converts the stored value through GetInt32 or GetString, and each setter
        /// only assigns Value. Nothing here checks the format of a CNPJ, CFOP or NCM.
        /// </summary>
        public int Id { get { return m_Id.GetInt32(); } set { m_Id.Value = value; } }
        public int EntidadeId { get { return m_EntidadeId.GetInt32(); } set { m_EntidadeId.Value = value; } }
        public string Cnpj { get { return m_Cnpj.GetString(); } set { m_Cnpj.Value = value; } }
        public string CodInfAdicional { get { return m_CodInfAdicional.GetString(); } set { m_CodInfAdicional.Value = value; } }
        public string Descricao { get { return m_Descricao.GetString(); } set { m_Descricao.Value = value; } }
        public string DescComplementar { get { return m_DescComplementar.GetString(); } set { m_DescComplementar.Value = value; } }
        public string CodCFOP { get { return m_CodCFOP.GetString(); } set { m_CodCFOP.Value = value; } }
        public string CodCST { get { return m_CodCST.GetString(); } set { m_CodCST.Value = value; } }
        public string CodNCM { get { return m_CodNCM.GetString(); } set { m_CodNCM.Value = value; } }
        public string AgrupadorE115 { get { return m_AgrupadorE115.GetString(); } set { m_AgrupadorE115.Value = value; } }
    }
}
