/*
 * Maps one row of the AtualizacaoHist table onto typed properties, each backed by a
 * TableAdapterField that is built from a column name in FieldsName and a label in
 * FieldsDescription. Getters read through GetInt32, GetString or GetDateTime, and setters assign
 * the raw Value. The enum properties are casts over the integer columns, so the int view and the
 * enum view always share one stored value. EhComando combines Origem and Mensagem to tell whether
 * an update came from a command.
 */
namespace GaldeZa.DI.Atualizacao;

using System;
using System.Data;
using Obberel.DI;
using GaldeZa.Tipos;

public class AtualizacaoHist : TableAdapter
{
    /// <summary>
    /// Id is the only field built with extra arguments after its DbType. The string fields pass
    /// only a number and no DbType.
    /// </summary>
    private readonly TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
    private readonly TableAdapterField m_Produto = new TableAdapterField(FieldsName.Produto, FieldsDescription.Produto, 100);
    private readonly TableAdapterField m_Componente = new TableAdapterField(FieldsName.Componente, FieldsDescription.Componente, DbType.Int32);
    private readonly TableAdapterField m_Maquina = new TableAdapterField(FieldsName.Maquina, FieldsDescription.Maquina, 200);
    private readonly TableAdapterField m_UserName = new TableAdapterField(FieldsName.UserName, FieldsDescription.UserName, 200);
    private readonly TableAdapterField m_VersaoBase = new TableAdapterField(FieldsName.VersaoBase, FieldsDescription.VersaoBase, 30);
    private readonly TableAdapterField m_VersaoAnterior = new TableAdapterField(FieldsName.VersaoAnterior, FieldsDescription.VersaoAnterior, 30);
    private readonly TableAdapterField m_VersaoAplicada = new TableAdapterField(FieldsName.VersaoAplicada, FieldsDescription.VersaoAplicada, 30);
    private readonly TableAdapterField m_DataInicio = new TableAdapterField(FieldsName.DataInicio, FieldsDescription.DataInicio, DbType.DateTime);
    private readonly TableAdapterField m_DataFim = new TableAdapterField(FieldsName.DataFim, FieldsDescription.DataFim, DbType.DateTime);
    private readonly TableAdapterField m_StatusId = new TableAdapterField(FieldsName.StatusId, FieldsDescription.StatusId, DbType.Int32);
    private readonly TableAdapterField m_Mensagem = new TableAdapterField(FieldsName.Mensagem, FieldsDescription.Mensagem, 4000);
    private readonly TableAdapterField m_PastaBackup = new TableAdapterField(FieldsName.PastaBackup, FieldsDescription.PastaBackup, 500);
    private readonly TableAdapterField m_Origem = new TableAdapterField(FieldsName.Origem, FieldsDescription.Origem, DbType.Int32);

    /// <summary>
    /// The table name passed to the base constructor comes from Definition, so the class and any
    /// query built from Definition.TableName name the same table.
    /// </summary>
    public AtualizacaoHist() : base(Definition.TableName)
    {
    }

    public int Id
    {
        get { return m_Id.GetInt32(); }
        set { this.m_Id.Value = value; }
    }

    public string Produto
    {
        get { return m_Produto.GetString(); }
        set { this.m_Produto.Value = value; }
    }

    public int Componente
    {
        get { return m_Componente.GetInt32(); }
        set { this.m_Componente.Value = value; }
    }
    /// <summary>
    /// The getter casts without a range check, so a stored number that no ComponenteAtualizacaoEnum
    /// member has comes back as an undefined enum value rather than an error. The setter goes
    /// through Componente, so m_Componente stays the only storage.
    /// </summary>
    public ComponenteAtualizacaoEnum ComponenteEnum
    {
        get { return (ComponenteAtualizacaoEnum)Componente; }
        set { Componente = value.To<int>(); }
    }

    public int Origem
    {
        get { return m_Origem.GetInt32(); }
        set { this.m_Origem.Value = value; }
    }

    /// <summary>
    /// Works the same way as ComponenteEnum: a cast over Origem for reading and the To&lt;int&gt;
    /// conversion for writing.
    /// </summary>
    public OrigemAtualizacaoEnum OrigemEnum
    {
        get { return (OrigemAtualizacaoEnum)Origem; }
        set { Origem = value.To<int>(); }
    }

    /// <summary>
    /// Read-only and derived; it is not backed by a field of its own.
    /// </summary>
    public bool EhComando
    {
        get {
            // A nonzero Origem decides the answer directly. For example, Origem equal to the
            // Comando value gives true, and any other nonzero value gives false.
            if (Origem != 0)
                return OrigemEnum == OrigemAtualizacaoEnum.Comando;
            // When Origem is zero, the answer falls back to the message text. A null Mensagem is
            // treated as empty and gives true. A message containing "detectad" in any letter case,
            // such as "Versão DETECTADA", gives false.
            return (Mensagem ?? string.Empty).IndexOf("detectad", StringComparison.OrdinalIgnoreCase) < 0;
        }
    }

    public string Maquina
    {
        get { return m_Maquina.GetString(); }
        set { this.m_Maquina.Value = value; }
    }

    public string UserName
    {
        get { return m_UserName.GetString(); }
        set { this.m_UserName.Value = value; }
    }

    public string VersaoBase
    {
        get { return m_VersaoBase.GetString(); }
        set { this.m_VersaoBase.Value = value; }
    }

    public string VersaoAnterior
    {
        get { return m_VersaoAnterior.GetString(); }
        set { this.m_VersaoAnterior.Value = value; }
    }

    public string VersaoAplicada
    {
        get { return m_VersaoAplicada.GetString(); }
        set { this.m_VersaoAplicada.Value = value; }
    }

    public DateTime DataInicio
    {
        get { return m_DataInicio.GetDateTime(); }
        set { this.m_DataInicio.Value = value; }
    }

    public DateTime DataFim
    {
        get { return m_DataFim.GetDateTime(); }
        set { this.m_DataFim.Value = value; }
    }

    public int StatusId
    {
        get { return m_StatusId.GetInt32(); }
        set { this.m_StatusId.Value = value; }
    }

    /// <summary>
    /// StatusEnum and StatusId read and write the same m_StatusId value, so setting either one
    /// changes both.
    /// </summary>
    public StatusAtualizacaoEnum StatusEnum
    {
        get { return (StatusAtualizacaoEnum)StatusId; }
        set { StatusId = value.To<int>(); }
    }

    public string Mensagem
    {
        get { return m_Mensagem.GetString(); }
        set { this.m_Mensagem.Value = value; }
    }

    public string PastaBackup
    {
        get { return this.m_PastaBackup.GetString(); }
        set { this.m_PastaBackup.Value = value; }
    }

    /// <summary>
    /// Holds the table name handed to the TableAdapter base.
    /// </summary>
    public struct Definition
    {
        public static readonly string TableName = "AtualizacaoHist";
    }

    /// <summary>
    /// Public column names. Each one is the first argument of the matching field above, so renaming
    /// a column here renames it for that field.
    /// </summary>
    public struct FieldsName
    {
        public static readonly string Id = "Id";
        public static readonly string Produto = "Produto";
        public static readonly string Componente = "Componente";
        public static readonly string Maquina = "Maquina";
        public static readonly string UserName = "UserName";
        public static readonly string VersaoBase = "VersaoBase";
        public static readonly string VersaoAnterior = "VersaoAnterior";
        public static readonly string VersaoAplicada = "VersaoAplicada";
        public static readonly string DataInicio = "DataInicio";
        public static readonly string DataFim = "DataFim";
        public static readonly string StatusId = "StatusId";
        public static readonly string Mensagem = "Mensagem";
        public static readonly string PastaBackup = "PastaBackup";
        public static readonly string Origem = "Origem";
    }

    /// <summary>
    /// Private labels. Each one is the second argument of the matching field; unlike FieldsName,
    /// they are not reachable from outside the class.
    /// </summary>
    private struct FieldsDescription
    {
        public static readonly string Id = "Código";
        public static readonly string Produto = "Produto";
        public static readonly string Componente = "Componente";
        public static readonly string Maquina = "Máquina";
        public static readonly string UserName = "Usuário";
        public static readonly string VersaoBase = "Versão Base";
        public static readonly string VersaoAnterior = "Versão Anterior";
        public static readonly string VersaoAplicada = "Versão Aplicada";
        public static readonly string DataInicio = "Início";
        public static readonly string DataFim = "Fim";
        public static readonly string StatusId = "Status";
        public static readonly string Mensagem = "Mensagem";
        public static readonly string PastaBackup = "Pasta de Backup";
        public static readonly string Origem = "Origem";
    }
}
