// One queued battle message: the message id, an effect name, two int parameters and four floats.
public class SimpleMsg
{
	public int msg;
	public string str;
	public int param1;
	public int param2;
	public float f1;
	public float f2;
	public float f3;
	public float f4;

	public SimpleMsg(int msg, string str, int param1, int param2, float f1, float f2, float f3, float f4)
	{
		this.msg = msg;
		this.str = str;
		this.param1 = param1;
		this.param2 = param2;
		this.f1 = f1;
		this.f2 = f2;
		this.f3 = f3;
		this.f4 = f4;
	}
}
