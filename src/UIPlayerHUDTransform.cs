/*
 * Holds references to one HUD instance's name, country, tip tween and champion widgets, which
 * UIRootHUD copies into a UIPlayerHUD.
 */
using UnityEngine;

public class UIPlayerHUDTransform : MonoBehaviour
{
    public UILabel m_NameLabel;
    public UISprite m_Country_S;
    public TweenPosition m_Tip_Tween;
    public UISprite m_Champion_S;
}
