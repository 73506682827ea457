/// <summary>
/// One player's energy and the flags the pads set for transfers. EnergyManager keeps one per
/// playerID.
/// </summary>
public class PlayerStats
{
    public int current_energy;
    public int max_energy;
    public bool sending_open;
    public bool receiving_open;
    public bool receive_half;
    // 0 at first, -1 while a sent unit is on its way, 1 once it has arrived. MusicManager reads
    // > 0 as sharing.
    public int sharing_flag;

    public PlayerStats(int current_energy, int max_energy)
    {
        this.current_energy = current_energy;
        this.max_energy = max_energy;
    }
}
