/// <summary>
/// 蚊爆弾の爆発エフェクト (カビと同じく角度の方へ飛んで消える)
/// </summary>
public class MosquiteEffect : KabiEffect
{
    /// <summary>
    /// 初期化
    /// </summary>
    /// <param name="deg">飛ばす角度</param>
    public void Initialize(int deg)
    {
        this.angle = deg;
    }
}
