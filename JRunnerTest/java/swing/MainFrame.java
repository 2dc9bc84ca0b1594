package swing;

import java.awt.Component;
import javax.swing.*;

/**
 * Swing sample app that the tests drive; the tests' xpaths, indexes, texts and points fix its
 * layout, so the bounds are set by hand.
 */
public class MainFrame extends JFrame {
    public MainFrame() {
        super("Main Frame");
        JMenuBar menuBar = new JMenuBar();
        menuBar.add(new JMenu("File"));
        menuBar.add(new JMenu("Edit"));
        JMenu search = new JMenu("Search");
        JMenuItem find = new JMenuItem("Find...");
        find.addActionListener(e -> awt.MainFrame.showDialog(new JDialog(this, "Search Dialog", true)));
        search.add(find);
        menuBar.add(search);
        setJMenuBar(menuBar);
        JPanel panel = (JPanel) getContentPane();
        panel.setLayout(null);
        panel.add(bounds(new JTextField("jTextField1"), 10, 5, 200, 25));
        JButton[] buttons = new JButton[4];
        for (int i = 0; i < 3; i++) {
            buttons[i] = new JButton("jButton" + (i + 1));
            panel.add(bounds(buttons[i], 10, 40 + i * 35, 80, 30));
        }
        // Button 4 is large, so that the point the tests name hits it; pushing it keeps the
        // disabled button 3 so.
        buttons[3] = new JButton("jButton4");
        panel.add(bounds(buttons[3], 100, 40, 170, 95));
        buttons[2].setEnabled(false);
        buttons[3].addActionListener(e -> buttons[2].setEnabled(false));
        String[] items = {"Item 1", "Item 2", "Item 3", "Item 4", "Item 5"};
        panel.add(bounds(new JComboBox<>(items), 280, 5, 150, 25));
        panel.add(bounds(new JScrollPane(new JList<>(items)), 280, 40, 150, 95));
        panel.add(bounds(new JScrollPane(new JTable(5, 4)), 10, 145, 420, 110));
        JTabbedPane tabs = new JTabbedPane();
        tabs.addTab("tab1", new JScrollPane(new JTree()));
        tabs.addTab("tab2", new JPanel());
        panel.add(bounds(tabs, 440, 5, 190, 250));
        panel.add(bounds(new JCheckBox("jCheckBox1"), 10, 265, 120, 25));
        panel.add(bounds(new JCheckBox("jCheckBox2"), 140, 265, 120, 25));
        ButtonGroup group = new ButtonGroup();
        for (int i = 0; i < 3; i++) {
            JRadioButton radio = new JRadioButton("jRadioButton" + (i + 1));
            group.add(radio);
            panel.add(bounds(radio, 10 + i * 130, 295, 120, 25));
        }
        panel.add(bounds(new JToggleButton("jToggleButton1"), 10, 325, 150, 25));
        panel.add(bounds(new JToggleButton("jToggleButton2"), 170, 325, 150, 25));
        setDefaultCloseOperation(EXIT_ON_CLOSE);
        setBounds(0, 0, 640, 420);
    }

    static Component bounds(Component c, int x, int y, int width, int height) {
        c.setBounds(x, y, width, height);
        return c;
    }

    public static void main(String[] args) {
        SwingUtilities.invokeLater(() -> new MainFrame().setVisible(true));
    }
}
