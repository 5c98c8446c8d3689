/*
 * Holds one ao.FeatureInfoNative value, set at construction and returned unchanged by
 * FeatureInfo().
 */
namespace Licensing.Results {
public sealed class FeatureInfoResult {
private readonly ao.FeatureInfoNative featureInfo;

internal FeatureInfoResult(ao.FeatureInfoNative featureInfo) {
this.featureInfo = featureInfo;
}

internal ao.FeatureInfoNative FeatureInfo() => featureInfo;
}}
