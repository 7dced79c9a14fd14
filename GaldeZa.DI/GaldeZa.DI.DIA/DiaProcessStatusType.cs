/*
 * Processing status codes: None is 0, then Open, Validate and Processed take 1 to 3.
 */
using GaldeZa.DI.Audit;
using GaldeZa.DI.Entidades;
using GaldeZa.Tipos;

namespace GaldeZa.DI.DIA
{
    public enum DiaProcessStatusType
    {
        None = 0,
        Open = 1,
        Validate = 2,
        Processed = 3
    }
}
