// Stand-in for the game-play asset's shared settings: the siren that can be put on a car and the
// money paid per unit of each run figure (distance km, near miss, seconds at high speed, seconds on
// the opposite side).
using UnityEngine;

public class HR_HighwayRacerProperties
{
    private static HR_HighwayRacerProperties instance;
    public static HR_HighwayRacerProperties Instance { get { return instance ?? (instance = new HR_HighwayRacerProperties()); } }

    public int _totalDistanceMoneyMP = 50;
    public int _totalNearMissMoneyMP = 30;
    public int _totalOverspeedMoneyMP = 10;
    public int _totalOppositeDirectionMP = 10;

    private GameObject _attachableSiren;

    /// <summary>
    /// A siren template (an asset, not in the scene): a bar with a red and a blue lamp mesh, one each
    /// side of its centre.
    /// </summary>
    public GameObject attachableSiren
    {
        get
        {
            if (!_attachableSiren)
            {
                _attachableSiren = LayoutReader.Parse("Siren\n  Siren Red: MeshFilter, MeshRenderer(size=0.2 0.1 0.2)\n  Siren Blue: MeshFilter, MeshRenderer(size=0.2 0.1 0.2)\n", true)[0];
                _attachableSiren.transform.GetChild(0).localPosition = new Vector3(0.5f, 0f, 0f);
                _attachableSiren.transform.GetChild(1).localPosition = new Vector3(-0.5f, 0f, 0f);
            }
            return _attachableSiren;
        }
    }
}
