/// <summary>
/// 色が変わったときのエフェクト (カビと同じく角度の方へ飛んで消える)
/// </summary>
public class KabiEffect2 : KabiEffect
{
}
