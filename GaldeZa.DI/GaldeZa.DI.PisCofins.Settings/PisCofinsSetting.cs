/*
 * Maps one row of the PisCofinsSetting table onto typed properties: an entity, a date range and
 * many options whose names and trailing comments refer to tax-file register codes. Each column is
 * a TableAdapterField built from the matching entries of FieldsName and FieldsDescription, so a
 * property reads through the field's typed getter and writes the field's Value. The enum-typed
 * properties add no storage of their own; they convert the integer property beside them. The
 * constructor starts every instance with an Aberto status and attaches one validation handler to
 * both the add and update events, so a row cannot be saved through this adapter without an entity
 * and both dates. NaoPodeAlterarRegistro reports whether the status has moved away from Aberto.
 */
using System;
using GaldeZa.DI.Sped;
using TaxOne.Tipos;

namespace GaldeZa.DI.PisCofins.Settings
{
  /// <summary>
  /// The base adapter is given the table name from Definition, and all persistence goes through it;
  /// this class adds only the column fields, typed accessors, defaults and the pre-save checks.
  /// </summary>
  public class PisCofinsSetting : Obberel.DI.TableAdapter
  {
    #region Table Proporties

    /// <summary>
    /// Passes Definition.TableName and true to the base constructor. Every other constructor chains
    /// to this one, so the default status and the event subscriptions below exist on every
    /// instance, copies included.
    /// </summary>
    public PisCofinsSetting() : base(PisCofinsSetting.Definition.TableName, true)
    {
      // The status field is created by a field initializer, and field initializers run before any
      // constructor body, so m_StatusApuracaoPisCofins already exists when this assignment runs
      // even though it is declared further down. A new instance therefore starts editable:
      // NaoPodeAlterarRegistro returns false for it.
      StatusApuracaoPisCofins = (int)EnumStatusApuracaoPisCofins.Aberto;

      // The same handler is attached to both events, so inserts and updates are held to the same
      // required fields. Removing either line would let that kind of save skip the checks.
      OnBeforeAdd += PisCofinsSetting_OnBeforeSave;
      OnBeforeUpdate += PisCofinsSetting_OnBeforeSave;
    }

    /// <summary>
    /// Runs before the base adapter adds or updates the row. It only checks that the values are
    /// present, in a fixed order: entity, then start date, then end date. The first missing value
    /// throws a plain Exception with a Portuguese message, and the message names that value alone,
    /// so a row missing all three reports only the entity. The handler does not look at sender or
    /// e.
    /// </summary>
    private void PisCofinsSetting_OnBeforeSave(object sender, Obberel.DI.TableAdapterEventArgs e)
    {
      // Casting the int to decimal leaves the test the same as EntidadeId == 0. A zero id, which
      // the int getter may also return for an unset column, is treated as "entity not informed".
      if ((decimal)EntidadeId == 0)
      {
        throw new Exception("Entidade não informada. Favor verificar.");
      }

      // DateTime.MinValue is the sentinel for "not informed". Any other date passes, including a
      // DataFinal earlier than DataInicial, because this handler never compares the two dates.
      if (DataInicial == DateTime.MinValue)
      {
        throw new Exception("Data Inicial não informada. Favor verificar.");
      }

      if (DataFinal == DateTime.MinValue)
      {
        throw new Exception("Data Final não informada. Favor verificar.");
      }
    }

    /// <summary>
    /// Copy constructor. Chaining to this() first means the copy gets its own default status and
    /// its own handler subscriptions before the source's values arrive.
    /// </summary>
    public PisCofinsSetting(PisCofinsSetting pPisCofinsSetting) : this()
    {
      // CopyBy is called after the default status is set, so whatever it copies in takes the place
      // of that default.
      CopyBy<PisCofinsSetting>(pPisCofinsSetting);
    }

    /// <summary>
    /// The primary-key column. It is the only field built with the longer overload, which takes
    /// four extra arguments after the DbType; every other column uses the short form.
    /// </summary>
    Obberel.DI.TableAdapterField m_Id = new Obberel.DI.TableAdapterField(PisCofinsSetting.FieldsName.Id, PisCofinsSetting.FieldsDescription.Id, System.Data.DbType.Int32, 11, 0, true, true);

    /// <summary>
    /// Reads through GetInt32. For a row that has not been loaded or saved, the result depends on
    /// what the base field returns for an empty value.
    /// </summary>
    public int Id
    {
      get { return m_Id.GetInt32(); }
      set { m_Id.Value = value; }
    }

    /// <summary>
    /// EntidadeId is the one id column that the pre-save handler requires to be non-zero.
    /// </summary>
    Obberel.DI.TableAdapterField m_EntidadeId = new Obberel.DI.TableAdapterField(PisCofinsSetting.FieldsName.EntidadeId, PisCofinsSetting.FieldsDescription.EntidadeId, System.Data.DbType.Int32);

    public int EntidadeId
    {
      get { return m_EntidadeId.GetInt32(); }
      set { m_EntidadeId.Value = value; }
    }

    /// <summary>
    /// DataInicial and DataFinal are DateTime columns, and the handler rejects DateTime.MinValue in
    /// either one. Set both before calling add or update.
    /// </summary>
    Obberel.DI.TableAdapterField m_DataInicial = new Obberel.DI.TableAdapterField(PisCofinsSetting.FieldsName.DataInicial, PisCofinsSetting.FieldsDescription.DataInicial, System.Data.DbType.DateTime);

    public DateTime DataInicial
    {
      get { return m_DataInicial.GetDateTime(); }
      set { m_DataInicial.Value = value; }
    }

    Obberel.DI.TableAdapterField m_DataFinal = new Obberel.DI.TableAdapterField(PisCofinsSetting.FieldsName.DataFinal, PisCofinsSetting.FieldsDescription.DataFinal, System.Data.DbType.DateTime);

    public DateTime DataFinal
    {
      get { return m_DataFinal.GetDateTime(); }
      set { m_DataFinal.Value = value; }
    }

    /// <summary>
    /// The field behind StatusApuracaoPisCofins. It is declared here, but its property and
    /// NaoPodeAlterarRegistro are near the end of the region.
    /// </summary>
    Obberel.DI.TableAdapterField m_StatusApuracaoPisCofins = new Obberel.DI.TableAdapterField(PisCofinsSetting.FieldsName.StatusApuracaoPisCofins, PisCofinsSetting.FieldsDescription.StatusApuracaoPisCofins, System.Data.DbType.Int32);


    /// <summary>
    /// This and several of the indicator columns below are declared as DbType.Int16 while their
    /// properties expose int. The enum wrapper next to each one converts through that int.
    /// </summary>
    Obberel.DI.TableAdapterField m_FinalidadeArquivoId = new Obberel.DI.TableAdapterField(PisCofinsSetting.FieldsName.FinalidadeArquivoId, PisCofinsSetting.FieldsDescription.FinalidadeArquivoId, System.Data.DbType.Int16);
    public int FinalidadeArquivoId
    {
      get { return m_FinalidadeArquivoId.GetInt32(); }
      set { m_FinalidadeArquivoId.Value = value; }
    }

    /// <summary>
    /// The getter is a plain C# cast of the stored int. An int the enum does not define still
    /// produces a value, just not a named member, so nothing here stops an unexpected number from
    /// reaching callers. The same pattern holds for every *Enum property in this class.
    /// </summary>
    public FinalidadeSpedFiscalEnum FinalidadeArquivoEnum
    {
      get { return (FinalidadeSpedFiscalEnum)this.FinalidadeArquivoId; }
      // Writes go through the int property, so both views always share one stored value. For
      // example, setting the enum to a member whose value is 1 stores 1 in FinalidadeArquivoId,
      // and reading FinalidadeArquivoId afterwards gives 1.
      set { this.FinalidadeArquivoId = value.To<int>(); }
    }

    Obberel.DI.TableAdapterField m_IndicadorSituacaoId = new Obberel.DI.TableAdapterField(PisCofinsSetting.FieldsName.IndicadorSituacaoId, PisCofinsSetting.FieldsDescription.IndicadorSituacaoId, System.Data.DbType.Int16);
    public int IndicadorSituacaoId
    {
      get { return m_IndicadorSituacaoId.GetInt32(); }
      set { m_IndicadorSituacaoId.Value = value; }
    }

    public IndicadorSituacaoEspecialEnum IndicadorSituacaoEnum
    {
      get { return (IndicadorSituacaoEspecialEnum)this.IndicadorSituacaoId; }
      set { this.IndicadorSituacaoId = value.To<int>(); }
    }

    /// <summary>
    /// String columns use the overload that takes a number in place of a DbType, and all of them
    /// are read back with GetString. Here that number is 100.
    /// </summary>
    Obberel.DI.TableAdapterField m_NumeroReciboAnterior = new Obberel.DI.TableAdapterField(PisCofinsSetting.FieldsName.NumeroReciboAnterior, PisCofinsSetting.FieldsDescription.NumeroReciboAnterior, 100);
    public string NumeroReciboAnterior
    {
      get { return m_NumeroReciboAnterior.GetString(); }
      set { m_NumeroReciboAnterior.Value = value; }
    }


    Obberel.DI.TableAdapterField m_IndicadorAtividadeId = new Obberel.DI.TableAdapterField(PisCofinsSetting.FieldsName.IndicadorAtividadeId, PisCofinsSetting.FieldsDescription.IndicadorAtividadeId, System.Data.DbType.Int16);
    public int IndicadorAtividadeId
    {
      get { return m_IndicadorAtividadeId.GetInt32(); }
      set { m_IndicadorAtividadeId.Value = value; }
    }

    public AtividadePisCofinsEnum IndicadorAtividadeEnum
    {
      get { return (AtividadePisCofinsEnum)this.IndicadorAtividadeId; }
      set { this.IndicadorAtividadeId = value.To<int>(); }
    }

    Obberel.DI.TableAdapterField m_IndicadorNaturezaId = new Obberel.DI.TableAdapterField(PisCofinsSetting.FieldsName.IndicadorNaturezaId, PisCofinsSetting.FieldsDescription.IndicadorNaturezaId, System.Data.DbType.Int16);
    public int IndicadorNaturezaId
    {
      get { return m_IndicadorNaturezaId.GetInt32(); }
      set { m_IndicadorNaturezaId.Value = value; }
    }

    public NaturezaPisCofinsEnum IndicadorNaturezaEnum
    {
      get { return (NaturezaPisCofinsEnum)this.IndicadorNaturezaId; }
      set { this.IndicadorNaturezaId = value.To<int>(); }
    }

    Obberel.DI.TableAdapterField m_IncidenciaTributariaId = new Obberel.DI.TableAdapterField(PisCofinsSetting.FieldsName.IncidenciaTributariaId, PisCofinsSetting.FieldsDescription.IncidenciaTributariaId, System.Data.DbType.Int16);

    public int IncidenciaTributariaId
    {
      get { return m_IncidenciaTributariaId.GetInt32(); }
      set { m_IncidenciaTributariaId.Value = value; }
    }

    public IncidenciaTributariaEnum IncidenciaTributariaEnum
    {
      get { return (IncidenciaTributariaEnum)this.IncidenciaTributariaId; }
      set { this.IncidenciaTributariaId = value.To<int>(); }
    }

    Obberel.DI.TableAdapterField m_ApropriacaoCreditoId = new Obberel.DI.TableAdapterField(PisCofinsSetting.FieldsName.ApropriacaoCreditoId, PisCofinsSetting.FieldsDescription.ApropriacaoCreditoId, System.Data.DbType.Int16);
    public int ApropriacaoCreditoId
    {
      get { return m_ApropriacaoCreditoId.GetInt32(); }
      set { m_ApropriacaoCreditoId.Value = value; }
    }

    public ApropriacaoCreditoEnum ApropriacaoCreditoEnum
    {
      get { return (ApropriacaoCreditoEnum)this.ApropriacaoCreditoId; }
      set { this.ApropriacaoCreditoId = value.To<int>(); }
    }

    Obberel.DI.TableAdapterField m_TipoContribuicaoId = new Obberel.DI.TableAdapterField(PisCofinsSetting.FieldsName.TipoContribuicaoId, PisCofinsSetting.FieldsDescription.TipoContribuicaoId, System.Data.DbType.Int16);
    public int TipoContribuicaoId
    {
      get { return m_TipoContribuicaoId.GetInt32(); }
      set { m_TipoContribuicaoId.Value = value; }
    }

    public TipoContribuicaoEnum TipoContribuicaoEnum
    {
      get { return (TipoContribuicaoEnum)this.TipoContribuicaoId; }
      set { this.TipoContribuicaoId = value.To<int>(); }
    }

    Obberel.DI.TableAdapterField m_RegimeCumulativoId = new Obberel.DI.TableAdapterField(PisCofinsSetting.FieldsName.RegimeCumulativoId, PisCofinsSetting.FieldsDescription.RegimeCumulativoId, System.Data.DbType.Int16);
    public int RegimeCumulativoId
    {
      get { return m_RegimeCumulativoId.GetInt32(); }
      set { m_RegimeCumulativoId.Value = value; }
    }

    public RegimeCumulativoEnum RegimeCumulativoEnum
    {
      get { return (RegimeCumulativoEnum)this.RegimeCumulativoId; }
      set { this.RegimeCumulativoId = value.To<int>(); }
    }

    /// <summary>
    /// A boolean option stored with the row. This class only holds the flag; any effect it has
    /// depends on the code that reads the setting.
    /// </summary>
    Obberel.DI.TableAdapterField m_ContinueIfThrowException = new Obberel.DI.TableAdapterField(PisCofinsSetting.FieldsName.ContinueIfThrowException, PisCofinsSetting.FieldsDescription.ContinueIfThrowException, System.Data.DbType.Boolean);
    public bool ContinueIfThrowException
    {
      get { return m_ContinueIfThrowException.GetBoolean(); }
      set { m_ContinueIfThrowException.Value = value; }
    }

    

    /// <summary>
    /// This is the only option whose field and property names use the English word Include; the
    /// other inclusion flags are named Incluir... and IncluirAutomaticamente....
    /// </summary>
    Obberel.DI.TableAdapterField m_IncludeBlocoP = new Obberel.DI.TableAdapterField(PisCofinsSetting.FieldsName.IncludeBlocoP, PisCofinsSetting.FieldsDescription.IncludeBlocoP, System.Data.DbType.Boolean);
    public bool IncludeBlocoP
    {
      get { return m_IncludeBlocoP.GetBoolean(); }
      set { m_IncludeBlocoP.Value = value; }
    }

    Obberel.DI.TableAdapterField m_ConsiderarNotasC600PorNcm = new Obberel.DI.TableAdapterField(PisCofinsSetting.FieldsName.ConsiderarNotasC600PorNcm, PisCofinsSetting.FieldsDescription.ConsiderarNotasC600PorNcm, System.Data.DbType.Boolean);
    public bool ConsiderarNotasC600PorNcm
    {
      get { return m_ConsiderarNotasC600PorNcm.GetBoolean(); }
      set { m_ConsiderarNotasC600PorNcm.Value = value; }
    }

    /// <summary>
    /// Declared as Int32, unlike the Int16 indicator columns above. The trailing comments in
    /// FieldsName tie it to M400.
    /// </summary>
    Obberel.DI.TableAdapterField m_IncidenciaPeriodoReceitaBrutaId = new Obberel.DI.TableAdapterField(PisCofinsSetting.FieldsName.IncidenciaPeriodoReceitaBrutaId, PisCofinsSetting.FieldsDescription.IncidenciaPeriodoReceitaBrutaId, System.Data.DbType.Int32);
    public int IncidenciaPeriodoReceitaBrutaId
    {
      get { return m_IncidenciaPeriodoReceitaBrutaId.GetInt32(); }
      set { m_IncidenciaPeriodoReceitaBrutaId.Value = value; }
    }

    public IndicadorIncidenciaPeriodoReceitaBrutaEnum IndicadorIncidenciaPeriodoReceitaBrutaEnum
    {
      get { return (IndicadorIncidenciaPeriodoReceitaBrutaEnum)this.IncidenciaPeriodoReceitaBrutaId; }
      set { this.IncidenciaPeriodoReceitaBrutaId = value.To<int>(); }
    }

    /// <summary>
    /// The field key is CodigoReceitaContribuicaoApuradaId, but the property below is named with a
    /// doubled suffix, CodigoReceitaContribuicaoApuradaIdId. Search for both spellings when tracing
    /// this column.
    /// </summary>
    Obberel.DI.TableAdapterField m_CodigoReceitaContribuicaoApuradaId = new Obberel.DI.TableAdapterField(PisCofinsSetting.FieldsName.CodigoReceitaContribuicaoApuradaId, PisCofinsSetting.FieldsDescription.CodigoReceitaContribuicaoApuradaId, System.Data.DbType.Int32);
    public int CodigoReceitaContribuicaoApuradaIdId
    {
      get { return m_CodigoReceitaContribuicaoApuradaId.GetInt32(); }
      set { m_CodigoReceitaContribuicaoApuradaId.Value = value; }
    }
    /// <summary>
    /// Wraps CodigoReceitaContribuicaoApuradaIdId in the same cast-and-convert way as the other
    /// enum properties; it has no storage of its own.
    /// </summary>
    public CodigoReceitaContribuicaoApuradaEnum CodigoReceitaContribuicaoApuradaIdEnum
    {
      get { return (CodigoReceitaContribuicaoApuradaEnum)this.CodigoReceitaContribuicaoApuradaIdId; }
      set { this.CodigoReceitaContribuicaoApuradaIdId = value.To<int>(); }
    }

    Obberel.DI.TableAdapterField m_RegistroF600 = new Obberel.DI.TableAdapterField(PisCofinsSetting.FieldsName.RegistroF600, PisCofinsSetting.FieldsDescription.RegistroF600, System.Data.DbType.Boolean);
    public bool RegistroF600
    {
      get { return m_RegistroF600.GetBoolean(); }
      set { m_RegistroF600.Value = value; }
    }

    /// <summary>
    /// The two C100 indicator columns (generation and apuração) are separate Int32 columns, and
    /// each has its own enum wrapper.
    /// </summary>
    Obberel.DI.TableAdapterField m_IndicadorGeracaoRegistroC100Id = new Obberel.DI.TableAdapterField(PisCofinsSetting.FieldsName.IndicadorGeracaoRegistroC100Id, PisCofinsSetting.FieldsDescription.IndicadorGeracaoRegistroC100Id, System.Data.DbType.Int32);
    public int IndicadorGeracaoRegistroC100Id
    {
      get { return m_IndicadorGeracaoRegistroC100Id.GetInt32(); }
      set { m_IndicadorGeracaoRegistroC100Id.Value = value; }
    }

    public IndicadorGeracaoRegistroC100Enum IndicadorGeracaoRegistroC100Enum
    {
      get { return (IndicadorGeracaoRegistroC100Enum)this.IndicadorGeracaoRegistroC100Id; }
      set { this.IndicadorGeracaoRegistroC100Id = value.To<int>(); }
    }

    /// <summary>
    /// Stored in its own column, but its enum property casts to IndicadorGeracaoRegistroC100Enum,
    /// the same enum type the generation indicator above uses.
    /// </summary>
    Obberel.DI.TableAdapterField m_IndicadorApuracaoRegistroC100Id = new Obberel.DI.TableAdapterField(PisCofinsSetting.FieldsName.IndicadorApuracaoRegistroC100Id, PisCofinsSetting.FieldsDescription.IndicadorApuracaoRegistroC100Id, System.Data.DbType.Int32);
    public int IndicadorApuracaoRegistroC100Id
    {
      get { return m_IndicadorApuracaoRegistroC100Id.GetInt32(); }
      set { m_IndicadorApuracaoRegistroC100Id.Value = value; }
    }

    public IndicadorGeracaoRegistroC100Enum IndicadorApuracaoRegistroC100Enum
    {
      get { return (IndicadorGeracaoRegistroC100Enum)this.IndicadorApuracaoRegistroC100Id; }
      set { this.IndicadorApuracaoRegistroC100Id = value.To<int>(); }
    }

    /// <summary>
    /// The PIS and COFINS revenue-code strings come in pairs (M205 with M605). A second pair with
    /// the Cumulativa suffix is further down, and every one of the four strings is declared with
    /// the number 20.
    /// </summary>
    Obberel.DI.TableAdapterField m_CodigoReceitaM205 = new Obberel.DI.TableAdapterField(PisCofinsSetting.FieldsName.CodigoReceitaM205, PisCofinsSetting.FieldsDescription.CodigoReceitaM205, 20);
    public string CodigoReceitaM205
    {
      get { return m_CodigoReceitaM205.GetString(); }
      set { m_CodigoReceitaM205.Value = value; }
    }

    Obberel.DI.TableAdapterField m_CodigoReceitaM605 = new Obberel.DI.TableAdapterField(PisCofinsSetting.FieldsName.CodigoReceitaM605, PisCofinsSetting.FieldsDescription.CodigoReceitaM605, 20);
    public string CodigoReceitaM605
    {
      get { return m_CodigoReceitaM605.GetString(); }
      set { m_CodigoReceitaM605.Value = value; }
    }

    /// <summary>
    /// Another M400 option, according to the trailing comments in FieldsName. Like the other Int32
    /// indicators, it is read as int and has an enum wrapper.
    /// </summary>
    Obberel.DI.TableAdapterField m_IndicadorComposicaoReceitaId = new Obberel.DI.TableAdapterField(PisCofinsSetting.FieldsName.IndicadorComposicaoReceitaId, PisCofinsSetting.FieldsDescription.IndicadorComposicaoReceitaId, System.Data.DbType.Int32);
    public int IndicadorComposicaoReceitaId
    {
      get { return m_IndicadorComposicaoReceitaId.GetInt32(); }
      set { m_IndicadorComposicaoReceitaId.Value = value; }
    }
    public IndicadorComposicaoReceitaEnum IndicadorComposicaoReceitaEnum
    {
      get { return (IndicadorComposicaoReceitaEnum)this.IndicadorComposicaoReceitaId; }
      set { this.IndicadorComposicaoReceitaId = value.To<int>(); }
    }
    /// <summary>
    /// A boolean flag; the trailing comment in FieldsName ties it to register 0120.
    /// </summary>
    Obberel.DI.TableAdapterField m_IncluirRegistro0120 = new Obberel.DI.TableAdapterField(PisCofinsSetting.FieldsName.IncluirRegistro0120, PisCofinsSetting.FieldsDescription.IncluirRegistro0120, System.Data.DbType.Boolean);
    public bool IncluirRegistro0120
    {
      get { return m_IncluirRegistro0120.GetBoolean(); }
      set { m_IncluirRegistro0120.Value = value; }
    }


    /// <summary>
    /// Cosit13 starts the group of columns that FieldsName marks as F120: this flag, the process
    /// number, judicial section, court, short description, sentence date and analytic account.
    /// </summary>
    Obberel.DI.TableAdapterField m_Cosit13 = new Obberel.DI.TableAdapterField(PisCofinsSetting.FieldsName.Cosit13, PisCofinsSetting.FieldsDescription.Cosit13, System.Data.DbType.Boolean);
    public bool Cosit13
    {
      get { return m_Cosit13.GetBoolean(); }
      set { m_Cosit13.Value = value; }
    }

    /// <summary>
    /// The string columns in the F120 group are declared with different numbers: 30 here, 100 for
    /// the section and the description, 2 for Vara and 50 for the account.
    /// </summary>
    Obberel.DI.TableAdapterField m_NumeroProcesso = new Obberel.DI.TableAdapterField(PisCofinsSetting.FieldsName.NumeroProcesso, PisCofinsSetting.FieldsDescription.NumeroProcesso, 30);
    public string NumeroProcesso
    {
      get { return m_NumeroProcesso.GetString(); }
      set { m_NumeroProcesso.Value = value; }
    }

    Obberel.DI.TableAdapterField m_SecaoJudiciaria = new Obberel.DI.TableAdapterField(PisCofinsSetting.FieldsName.SecaoJudiciaria, PisCofinsSetting.FieldsDescription.SecaoJudiciaria, 100);
    public string SecaoJudiciaria
    {
      get { return m_SecaoJudiciaria.GetString(); }
      set { m_SecaoJudiciaria.Value = value; }
    }

    Obberel.DI.TableAdapterField m_Vara = new Obberel.DI.TableAdapterField(PisCofinsSetting.FieldsName.Vara, PisCofinsSetting.FieldsDescription.Vara, 2);
    public string Vara
    {
      get { return m_Vara.GetString(); }
      set { m_Vara.Value = value; }
    }

    Obberel.DI.TableAdapterField m_DescricaoResumidaJuridica = new Obberel.DI.TableAdapterField(PisCofinsSetting.FieldsName.DescricaoResumidaJuridica, PisCofinsSetting.FieldsDescription.DescricaoResumidaJuridica, 100);
    public string DescricaoResumidaJuridica
    {
      get { return m_DescricaoResumidaJuridica.GetString(); }
      set { m_DescricaoResumidaJuridica.Value = value; }
    }

    /// <summary>
    /// A DateTime with no check at all: unlike DataInicial and DataFinal, the pre-save handler lets
    /// DateTime.MinValue through for the sentence date.
    /// </summary>
    Obberel.DI.TableAdapterField m_DataDaSentenca = new Obberel.DI.TableAdapterField(PisCofinsSetting.FieldsName.DataDaSentenca, PisCofinsSetting.FieldsDescription.DataDaSentenca, System.Data.DbType.DateTime);
    public DateTime DataDaSentenca
    {
      get { return m_DataDaSentenca.GetDateTime(); }
      set { m_DataDaSentenca.Value = value; }
    }

    /// <summary>
    /// The last F120 column in declaration order.
    /// </summary>
    Obberel.DI.TableAdapterField m_ContaAnalitica = new Obberel.DI.TableAdapterField(PisCofinsSetting.FieldsName.ContaAnalitica, PisCofinsSetting.FieldsDescription.ContaAnalitica, 50);
    public string ContaAnalitica
    {
      get { return m_ContaAnalitica.GetString(); }
      set { m_ContaAnalitica.Value = value; }
    }

    /// <summary>
    /// The property for the field declared earlier. It holds the int form of
    /// EnumStatusApuracaoPisCofins. The constructor sets Aberto, and NaoPodeAlterarRegistro
    /// compares against that value.
    /// </summary>
    public int StatusApuracaoPisCofins
    {
      get { return m_StatusApuracaoPisCofins.GetInt32(); }
      set { m_StatusApuracaoPisCofins.Value = value; }
    }

    /// <summary>
    /// This boolean and the other late-added flags read through GetBool, while the earlier flags
    /// use GetBoolean.
    /// </summary>
    Obberel.DI.TableAdapterField m_IncluirAutomaticamenteF100 = new Obberel.DI.TableAdapterField(PisCofinsSetting.FieldsName.IncluirAutomaticamenteF100, PisCofinsSetting.FieldsDescription.IncluirAutomaticamenteF100, System.Data.DbType.Boolean);
    public bool IncluirAutomaticamenteF100
    {
      get { return m_IncluirAutomaticamenteF100.GetBool(); }
      set { m_IncluirAutomaticamenteF100.Value = value; }
    }
    /// <summary>
    /// An int that holds the number of another PisCofinsSetting, judging by its FieldsDescription
    /// label. This class stores it only and does not load or check the referenced row.
    /// </summary>
    Obberel.DI.TableAdapterField m_PisCofinsSettingIdCredito = new Obberel.DI.TableAdapterField(PisCofinsSetting.FieldsName.PisCofinsSettingIdCredito, PisCofinsSetting.FieldsDescription.PisCofinsSettingIdCredito, System.Data.DbType.Int32);
    public int PisCofinsSettingIdCredito
    {
      get { return m_PisCofinsSettingIdCredito.GetInt32(); }
      set { m_PisCofinsSettingIdCredito.Value = value; }
    }

    /// <summary>
    /// The cumulative-regime counterparts of CodigoReceitaM205 and CodigoReceitaM605. They are
    /// separate columns, so setting one pair leaves the other pair unchanged.
    /// </summary>
    Obberel.DI.TableAdapterField m_CodigoReceitaM205Cumulativa = new Obberel.DI.TableAdapterField(PisCofinsSetting.FieldsName.CodigoReceitaM205Cumulativa, PisCofinsSetting.FieldsDescription.CodigoReceitaM205Cumulativa, 20);
    public string CodigoReceitaM205Cumulativa
    {
      get { return m_CodigoReceitaM205Cumulativa.GetString(); }
      set { m_CodigoReceitaM205Cumulativa.Value = value; }
    }

    Obberel.DI.TableAdapterField m_CodigoReceitaM605Cumulativa = new Obberel.DI.TableAdapterField(PisCofinsSetting.FieldsName.CodigoReceitaM605Cumulativa, PisCofinsSetting.FieldsDescription.CodigoReceitaM605Cumulativa, 20);
    public string CodigoReceitaM605Cumulativa
    {
      get { return m_CodigoReceitaM605Cumulativa.GetString(); }
      set { m_CodigoReceitaM605Cumulativa.Value = value; }
    }

    /// <summary>
    /// A flag for F120; the F100 and F130 flags are declared separately above and below.
    /// </summary>
    Obberel.DI.TableAdapterField m_IncluirAutomaticamenteF120 = new Obberel.DI.TableAdapterField(PisCofinsSetting.FieldsName.IncluirAutomaticamenteF120, PisCofinsSetting.FieldsDescription.IncluirAutomaticamenteF120, System.Data.DbType.Boolean);
    public bool IncluirAutomaticamenteF120
    {
      get { return m_IncluirAutomaticamenteF120.GetBool(); }
      set { m_IncluirAutomaticamenteF120.Value = value; }
    }


    /// <summary>
    /// True whenever the status is anything other than Aberto. A new instance returns false. The
    /// pre-save handler does not call this method, so saving is not blocked by it; a caller that
    /// wants to prevent edits has to check it first.
    /// </summary>
    public bool NaoPodeAlterarRegistro()
    {
      // The result is a strict comparison against Aberto, so any other value counts as locked,
      // including a status number the enum does not define.
      return StatusApuracaoPisCofins != (int)EnumStatusApuracaoPisCofins.Aberto;
    }

    /// <summary>
    /// One of two options about consumer-final NFCe documents. The trailing comment on its name
    /// entry says an NFCe whose PN is foreign is still written.
    /// </summary>
    Obberel.DI.TableAdapterField m_NaoEscriturarConsumidorFinalNFCe = new Obberel.DI.TableAdapterField(PisCofinsSetting.FieldsName.NaoEscriturarConsumidorFinalNFCe, PisCofinsSetting.FieldsDescription.NaoEscriturarConsumidorFinalNFCe, System.Data.DbType.Boolean);
    public bool NaoEscriturarConsumidorFinalNFCe
    {
      get { return m_NaoEscriturarConsumidorFinalNFCe.GetBool(); }
      set { m_NaoEscriturarConsumidorFinalNFCe.Value = value; }
    }

    /// <summary>
    /// The companion flag to the one above. This class stores both independently and does not
    /// require them to be set together.
    /// </summary>
    Obberel.DI.TableAdapterField m_EscriturarConsumidorFinalCasoEstrangeiro = new Obberel.DI.TableAdapterField(PisCofinsSetting.FieldsName.EscriturarConsumidorFinalCasoEstrangeiro, PisCofinsSetting.FieldsDescription.EscriturarConsumidorFinalCasoEstrangeiro, System.Data.DbType.Boolean);
    public bool EscriturarConsumidorFinalCasoEstrangeiro
    {
      get { return m_EscriturarConsumidorFinalCasoEstrangeiro.GetBool(); }
      set { m_EscriturarConsumidorFinalCasoEstrangeiro.Value = value; }
    }

    /// <summary>
    /// Its description string repeats the column key instead of giving a readable label.
    /// </summary>
    Obberel.DI.TableAdapterField m_CalcularDiferencaArredondamento = new Obberel.DI.TableAdapterField(PisCofinsSetting.FieldsName.CalcularDiferencaArredondamento, PisCofinsSetting.FieldsDescription.CalcularDiferencaArredondamento, System.Data.DbType.Boolean);
    public bool CalcularDiferencaArredondamento
    {
      get { return m_CalcularDiferencaArredondamento.GetBool(); }
      set { m_CalcularDiferencaArredondamento.Value = value; }
    }
    /// <summary>
    /// The last column in the region. A new column needs a field and a property here and an entry
    /// in both FieldsName and FieldsDescription.
    /// </summary>
    Obberel.DI.TableAdapterField m_IncluirAutomaticamenteF130 = new Obberel.DI.TableAdapterField(PisCofinsSetting.FieldsName.IncluirAutomaticamenteF130, PisCofinsSetting.FieldsDescription.IncluirAutomaticamenteF130, System.Data.DbType.Boolean);
    public bool IncluirAutomaticamenteF130
    {
      get { return m_IncluirAutomaticamenteF130.GetBool(); }
      set { m_IncluirAutomaticamenteF130.Value = value; }
    }
    #endregion

    /// <summary>
    /// Holds the table name that the main constructor passes to the base adapter.
    /// </summary>
    public struct Definition
    {
      /// <summary>
      /// Changing this string changes which table every instance is bound to.
      /// </summary>
      public static readonly string TableName = "PisCofinsSetting";
    }

    /// <summary>
    /// Column keys. Each one is passed as the first argument of a TableAdapterField, and most keys
    /// match their property name. These are static readonly fields, not const, so they cannot be
    /// used as switch case labels or attribute arguments.
    /// </summary>
    public struct FieldsName
    {
      public static readonly string Id = "Id";
      public static readonly string EntidadeId = "EntidadeId";
      public static readonly string DataInicial = "DataInicial";
      public static readonly string DataFinal = "DataFinal";
      public static readonly string FinalidadeArquivoId = "FinalidadeArquivoId";
      public static readonly string IndicadorSituacaoId = "IndicadorSituacaoId";
      public static readonly string NumeroReciboAnterior = "NumeroReciboAnterior";
      public static readonly string IndicadorNaturezaId = "IndicadorNaturezaId";
      public static readonly string IndicadorAtividadeId = "IndicadorAtividadeId";
      public static readonly string IncidenciaTributariaId = "IncidenciaTributariaId";
      public static readonly string ApropriacaoCreditoId = "ApropriacaoCreditoId";
      public static readonly string TipoContribuicaoId = "TipoContribuicaoId";
      public static readonly string RegimeCumulativoId = "RegimeCumulativoId";
      public static readonly string ContinueIfThrowException = "ContinueIfThrowException";
      public static readonly string IncludeBlocoP = "IncludeBlocoP";
      public static readonly string ConsiderarNotasC600PorNcm = "ConsiderarNotasC600PorNcm";
      /// <summary>
      /// From here on the trailing comments name the register code each column belongs to. They are
      /// the only link in this class between a column and a register.
      /// </summary>
      public static readonly string IncidenciaPeriodoReceitaBrutaId = "IncidenciaPeriodoReceitaBrutaId";              //M400
      public static readonly string CodigoReceitaContribuicaoApuradaId = "CodigoReceitaContribuicaoApuradaId";        //M400
      public static readonly string RegistroF600 = "RegistroF600" ;                                                     // F600
      public static readonly string IndicadorGeracaoRegistroC100Id = "IndicadorGeracaoRegistroC100Id";                  //C010
      public static readonly string IndicadorApuracaoRegistroC100Id = "IndicadorApuracaoRegistroC100Id";                //C010
      public static readonly string CodigoReceitaM205 = "CodigoReceitaM205";                                            //M205
      public static readonly string CodigoReceitaM605 = "CodigoReceitaM605";                                            //M605
      public static readonly string IndicadorComposicaoReceitaId = "IndicadorComposicaoReceitaId";                      //M400
      public static readonly string IncluirRegistro0120 = "IncluirRegistro0120";                                        //0120
      public static readonly string Cosit13 = "Cosit13";                                                                //F120
      public static readonly string NumeroProcesso = "NumeroProcesso";                                                  //F120                      
      public static readonly string SecaoJudiciaria = "SecaoJudiciaria";                                                //F120
      public static readonly string Vara = "Vara";                                                                      //F120
      public static readonly string DescricaoResumidaJuridica = "DescricaoResumidaJuridica";                            //F120
      public static readonly string DataDaSentenca = "DataDaSentenca";                                                  //F120
      public static readonly string ContaAnalitica = "ContaAnalitica";                                                  //F120
      public static readonly string StatusApuracaoPisCofins = "StatusApuracaoPisCofins";                                //M200 / M600
      public static readonly string IncluirAutomaticamenteF100 = "IncluirAutomaticamenteF100";                          //F100
      /// <summary>
      /// The trailing comment on this entry names no register code, unlike the entries around it.
      /// </summary>
      public static readonly string PisCofinsSettingIdCredito = "PisCofinsSettingIdCredito";                            //TableApter
      public static readonly string CodigoReceitaM205Cumulativa = "CodigoReceitaM205Cumulativa";                        //M205 - Cumulativa
      public static readonly string CodigoReceitaM605Cumulativa = "CodigoReceitaM605Cumulativa";                        //M605 - Cumulativa
      public static readonly string IncluirAutomaticamenteF120 = "IncluirAutomaticamenteF120";                          //F120
      public static readonly string NaoEscriturarConsumidorFinalNFCe = "NaoEscriturarConsumidorFinalNFCe";              //Nao Escriturar Consumidor Final NFCe 
      public static readonly string EscriturarConsumidorFinalCasoEstrangeiro = "EscriturarConsumidorFinalCasoEstrangeiro"; //Caso a NFCe seja PN e estrangeiro será escriturada.
      public static readonly string CalcularDiferencaArredondamento = "CalcularDiferencaArredondamento";                //Calcular Diferença de Arredondamento
      public static readonly string IncluirAutomaticamenteF130 = "IncluirAutomaticamenteF130";                          //F130
    }

    /// <summary>
    /// Display labels, paired one-to-one with FieldsName by member name and passed as the second
    /// argument of each TableAdapterField. Several labels simply repeat the column key.
    /// </summary>
    public struct FieldsDescription
    {
      /// <summary>
      /// The primary key's label. Labels only describe a column; rows are matched by the keys in
      /// FieldsName.
      /// </summary>
      public static readonly string Id = "Nº";
      public static readonly string EntidadeId = "Nome da Entidade";
      public static readonly string DataInicial = "Data de Inicio";
      public static readonly string DataFinal = "Data de Término";
      public static readonly string FinalidadeArquivoId = "Finalidade do Arquivo";
      public static readonly string IndicadorSituacaoId = "Situação";
      public static readonly string NumeroReciboAnterior = "Recibo Anterior";
      public static readonly string IndicadorNaturezaId = "Natureza";
      public static readonly string IndicadorAtividadeId = "Atividade";
      public static readonly string IncidenciaTributariaId = "Incidência de Tributária";
      public static readonly string ApropriacaoCreditoId = "Método de Apropriação de Crédito";
      public static readonly string TipoContribuicaoId = "Tipo de Contribuição";
      public static readonly string RegimeCumulativoId = "Regime Cumulativo";
      public static readonly string ContinueIfThrowException = "Continuar se houver erro?";
      public static readonly string IncludeBlocoP = "Inclusão do Bloco P";
      public static readonly string ConsiderarNotasC600PorNcm = "Considerar C600 por NCM do produto";
      public static readonly string IncidenciaPeriodoReceitaBrutaId = "Indicador de Incidencia sobre a Receitra Bruta";              //M400
      public static readonly string CodigoReceitaContribuicaoApuradaId = "Código da Receita";                                        //M400
      public static readonly string RegistroF600 = "Incluir o Registro F600 : Contribuição Retida na Fonte";                         // F600
      public static readonly string IndicadorGeracaoRegistroC100Id = "Escrituração de Notas Fiscal ( C100 ou C180 )";                //C010
      public static readonly string IndicadorApuracaoRegistroC100Id = "Indicador da apuração das contribuições e créditos ( C010 )"; //C010
      public static readonly string CodigoReceitaM205 = "Código da Receita PIS ( M205 )";                                            //M205
      public static readonly string CodigoReceitaM605 = "Código da Receita COFINS ( M605 )";                                         //M605
      public static readonly string IndicadorComposicaoReceitaId = "Indicador da composição da receita";                             //M400
      /// <summary>
      /// The label text is kept exactly as stored. Code that looks up a column by its label must
      /// use this string as it stands.
      /// </summary>
      public static readonly string IncluirRegistro0120 = "Inclui rRegistro0120";                                                    //0120
      public static readonly string Cosit13 = "Cosit13";                                                                             //F120
      public static readonly string NumeroProcesso = "NumeroProcesso";                                                               //F120                      
      public static readonly string SecaoJudiciaria = "SecaoJudiciaria";                                                             //F120
      public static readonly string Vara = "Vara";                                                                                   //F120
      public static readonly string DescricaoResumidaJuridica = "DescricaoResumidaJuridica";                                         //F120
      public static readonly string DataDaSentenca = "DataDaSentenca";                                                               //F120
      public static readonly string ContaAnalitica = "Conta Analitica";                                                              //F120
      public static readonly string StatusApuracaoPisCofins = "Status Apuração";                                                     //M200 / M600
      public static readonly string IncluirAutomaticamenteF100 = "Incluir Automaticamente Registro F100";                           //F100
      public static readonly string PisCofinsSettingIdCredito = "Nº COnfiguração Crédito";                                           //TableApter
      public static readonly string CodigoReceitaM205Cumulativa = "Código da Receita PIS Cumulativa ( M205 )";                       //M205 - Cumulativa
      public static readonly string CodigoReceitaM605Cumulativa = "Código da Receita COFINS Cumulativa ( M605 )";                    //M605 - Cumulativa
      public static readonly string IncluirAutomaticamenteF120 = "Incluir Automaticamente Registro F120";                            //F120
      public static readonly string NaoEscriturarConsumidorFinalNFCe = "Não Escriturar Consumidor Final NFCe";                       //Nao Escriturar Consumidor Final NFCe
      public static readonly string EscriturarConsumidorFinalCasoEstrangeiro = "Escriturar Consumidor Final NFCe caso PN seja estrangeiro"; //Caso a NFCe seja PN e estrangeiro será escriturada.
      public static readonly string CalcularDiferencaArredondamento = "CalcularDiferencaArredondamento";                             //Calcular Diferença de Arredondamento
      public static readonly string IncluirAutomaticamenteF130 = "Incluir Automaticamente Registro F130";                            //F130
    }
  }
}
