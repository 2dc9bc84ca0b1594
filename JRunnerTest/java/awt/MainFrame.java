package awt;

import java.awt.*;
import java.awt.event.*;

/**
 * AWT sample app that the tests drive; the tests' xpaths, indexes, texts and points fix its
 * layout, so the bounds are set by hand.
 */
public class MainFrame extends Frame {
    public MainFrame() {
        super("Main Frame");
        setLayout(null);
        MenuBar menuBar = new MenuBar();
        menuBar.add(new Menu("File"));
        menuBar.add(new Menu("Edit"));
        Menu search = new Menu("Search");
        MenuItem find = new MenuItem("Find...");
        find.addActionListener(e -> showDialog(new Dialog(this, "Search Dialog", true)));
        search.add(find);
        menuBar.add(search);
        setMenuBar(menuBar);
        Button[] buttons = new Button[6];
        for (int i = 0; i < buttons.length; i++) {
            buttons[i] = new Button("button" + (i + 1));
            buttons[i].setBounds(i < 4 ? 20 + i * 130 : 20 + (i - 4) * 140, i < 4 ? 110 : 60, 120, 30);
            add(buttons[i]);
        }
        // Button 6 is disabled, and pushing button 5 keeps it so.
        buttons[5].setEnabled(false);
        buttons[4].addActionListener(e -> buttons[5].setEnabled(false));
        add(bounds(new TextField(""), 20, 160, 200, 25));
        add(bounds(new TextField("textField1"), 240, 160, 200, 25));
        Choice choice = new Choice();
        List list = new List(4);
        for (int i = 1; i <= 5; i++) {
            choice.add("item " + i);
            list.add("item " + i);
        }
        add(bounds(choice, 20, 200, 150, 25));
        add(bounds(list, 200, 200, 150, 90));
        // The first panel holds grouped radio buttons, the second plain check boxes.
        Panel radios = new Panel(new FlowLayout());
        CheckboxGroup group = new CheckboxGroup();
        radios.add(new Checkbox("radio 1", group, false));
        radios.add(new Checkbox("radio 2", group, false));
        add(bounds(radios, 20, 300, 250, 40));
        Panel checks = new Panel(new FlowLayout());
        checks.add(new Checkbox("check 1"));
        checks.add(new Checkbox("check 2"));
        add(bounds(checks, 300, 300, 250, 40));
        setBounds(0, 0, 600, 400);
        addWindowListener(new WindowAdapter() {
            public void windowClosing(WindowEvent e) {
                System.exit(0);
            }
        });
    }

    static Component bounds(Component c, int x, int y, int width, int height) {
        c.setBounds(x, y, width, height);
        return c;
    }

    public static void showDialog(Dialog dialog) {
        dialog.setBounds(100, 100, 300, 150);
        dialog.addWindowListener(new WindowAdapter() {
            public void windowClosing(WindowEvent e) {
                dialog.dispose();
            }
        });
        dialog.setVisible(true);
    }

    public static void main(String[] args) {
        new MainFrame().setVisible(true);
    }
}
