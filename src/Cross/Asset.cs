namespace Cross.Asset
{
}
