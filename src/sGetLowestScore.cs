//Request body of getLowestScore2d.php
public class sGetLowestScore
{
    public string id;

    public sGetLowestScore(string id)
    {
        this.id = id;
    }
}
