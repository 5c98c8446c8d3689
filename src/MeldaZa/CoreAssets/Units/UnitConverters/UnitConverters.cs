// The namespace MeldaZa.CoreAssets.Units.UnitConverters is imported by the unit sets; the
// converters themselves (UnitConverter<TUnit> and one converter a unit kind) live in
// MeldaZa.CoreAssets.Units.
namespace MeldaZa.CoreAssets.Units.UnitConverters
{
}
