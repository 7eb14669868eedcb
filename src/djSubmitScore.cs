//Request body of addScore2d.php
public class djSubmitScore
{
    public string id;
    public string name;
    public string phone;
    public int score;

    public djSubmitScore(string id, string name, string phone, int score)
    {
        this.id = id;
        this.name = name;
        this.phone = phone;
        this.score = score;
    }
}
